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

        void Update()
        {
            // With speedX 4/6 one full swing takes about 9.4 seconds.
            float aX = Mathf.Sin(Time.time * speedX) * deviationX;
            float aY = Mathf.Sin(Time.time * speedY) * deviationY;
            // The degree amplitude is converted to radians before being passed to Euler, which
            // takes degrees, so each frame's step is tiny, e.g. 15 degrees becomes about 0.26
            // degrees.
            Quaternion qOscillate = Quaternion.Euler(new Vector3(Mathf.Deg2Rad * aX,
                                                                 Mathf.Deg2Rad * aY,
                                                                 0.0f));
            // Applied on top of the current rotation every frame, so the offsets accumulate rather
            // than setting an absolute angle.
            transform.rotation *= qOscillate;
        }
    }
}
