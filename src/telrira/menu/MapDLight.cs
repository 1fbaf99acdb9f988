using UnityEngine;


namespace telrira.menu
{
    /// <summary>
    /// Sways this light back and forth; deviations are in degrees, speeds in radians per second.
    /// </summary>
    public class MapDLight : MonoBehaviour
    {
        [Range(0.0f, 10.0f)]
        public float speedX = 4.0f/6.0f;
        [Range(0.0f, 360.0f)]
        public float deviationX = 15.0f;
        [Range(0.0f, 10.0f)]
        public float speedY = 2.0f/6.0f;
        [Range(0.0f, 360.0f)]
        public float deviationY = 10.0f;

        private Quaternion startRotation;

        void Start()
        {
            startRotation = transform.rotation;
        }

        void Update()
        {
            // With speedX 4/6 one full swing takes about 9.4 seconds.
            float aX = Mathf.Sin(Time.time * speedX) * deviationX;
            float aY = Mathf.Sin(Time.time * speedY) * deviationY;
            // Euler takes the degree amplitudes as they are.
            Quaternion qOscillate = Quaternion.Euler(new Vector3(aX, aY, 0.0f));
            // Set on the starting rotation, not on top of the current one, so the swing stays
            // within the deviation at any frame rate.
            transform.rotation = startRotation * qOscillate;
        }
    }
}
