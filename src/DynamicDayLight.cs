/*
 * Spins the object about one chosen local axis at speed degrees per second, keeping the other two
 * Euler angles at their values from Start. When direction is false it spins the other way.
 */
using UnityEngine;

public class DynamicDayLight : MonoBehaviour
{
    public enum Axis
    {
        X,
        Y,
        Z
    }
    private Vector3 angle;

    public float speed = 10.0f;
    public bool direction = true;

    public Axis axis;
    private float rotation;

    private void Start()
    {
        angle = transform.localEulerAngles;
    }

    void Update()
    {
        transform.localEulerAngles = new
            Vector3(
                    axis == Axis.X ? Rotation() : angle.x,
                    axis == Axis.Y ? Rotation() : angle.y,
                    axis == Axis.Z ? Rotation() : angle.z
                   );
    }

    /// <summary>
    /// Adds this frame's step and wraps by subtracting 360 once. The chosen axis starts from 0, not
    /// from its angle at Start.
    /// </summary>
    private float Rotation()
    {
        rotation += speed * Time.deltaTime;
        if (rotation >= 360.0f) rotation -= 360.0f;

        if (!direction) return -rotation;

        return rotation;
    }
}
