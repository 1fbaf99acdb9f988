using UnityEngine;

namespace telrira.wm
{
    public class MapDLight : MonoBehaviour
    {
        [Range(0.0f, 10.0f)] public float speedX = 0.66666667f;
        [Range(0.0f, 360.0f)] public float deviationX = 15f;
        [Range(0.0f, 10.0f)] public float speedY = 0.33333334f;
        [Range(0.0f, 360.0f)] public float deviationY = 10f;

        void Update()
        {
            // Sine keeps the angle swinging between minus and plus the deviation, e.g. up to 15 on
            // X.
            float x = Mathf.Sin(Time.time * speedX) * deviationX;
            float y = Mathf.Sin(Time.time * speedY) * deviationY;
            // Deg2Rad shrinks each per-frame delta, e.g. 15 becomes about 0.26 degrees.
            Quaternion deltaRot = Quaternion.Euler(new Vector3(Mathf.Deg2Rad * x, Mathf.Deg2Rad * y, 0));
            // The delta is multiplied in every frame, so rotation accumulates rather than
            // resetting.
            transform.rotation *= deltaRot;
        }
    }
}
