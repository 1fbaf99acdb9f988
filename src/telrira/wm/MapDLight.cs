using UnityEngine;

namespace telrira.wm
{
    public class MapDLight : MonoBehaviour
    {
        [Range(0.0f, 10.0f)] public float speedX = 0.66666667f;
        [Range(0.0f, 360.0f)] public float deviationX = 15f;
        [Range(0.0f, 10.0f)] public float speedY = 0.33333334f;
        [Range(0.0f, 360.0f)] public float deviationY = 10f;

        private Quaternion startRotation;

        void Start()
        {
            startRotation = transform.rotation;
        }

        void Update()
        {
            // Sine keeps the angle swinging between minus and plus the deviation, e.g. up to 15 on
            // X.
            float x = Mathf.Sin(Time.time * speedX) * deviationX;
            float y = Mathf.Sin(Time.time * speedY) * deviationY;
            // Euler takes the degree amplitudes as they are.
            Quaternion deltaRot = Quaternion.Euler(new Vector3(x, y, 0));
            // Set on the starting rotation rather than accumulated, so the swing stays within the
            // deviation at any frame rate.
            transform.rotation = startRotation * deltaRot;
        }
    }
}
