/*
 * Spins the object every frame about its local x and z axes, at speedA and speedB degrees per
 * second.
 */
using UnityEngine;


namespace telrira.menu
{
    public class LivingDayLights : MonoBehaviour
    {
        public float speedA = 25.0f;
        public float speedB = 25.0f;

        void Update()
        {
            Quaternion qRotateA = Quaternion.AngleAxis(speedA * Time.deltaTime, Vector3.right);
            Quaternion qRotateB = Quaternion.AngleAxis(speedB * Time.deltaTime, Vector3.forward);
            transform.rotation *= qRotateA * qRotateB;
        }
    }
}
