// Stand-in for Unity's Input System: actions read the value the device side (the player) sets,
// nothing while disabled, and callback contexts carry a phase and a value.
namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Started, Performed, Canceled }

    public class InputAction
    {
        public readonly string name;
        private Vector2 value;

        public InputAction(string name = null) { this.name = name; }

        public bool enabled { get; private set; }

        public void Enable() => enabled = true;

        /// <summary>Disabling cancels the action, so it reads nothing until the control moves again.</summary>
        public void Disable()
        {
            enabled = false;
            value = Vector2.zero;
        }

        public TValue ReadValue<TValue>() where TValue : struct => Read<TValue>(enabled ? value : Vector2.zero);

        /// <summary>Device side: the control's new value (a button 1 or 0, an axis -1 to 1); ignored while disabled.</summary>
        public void SetValue(Vector2 v)
        {
            if (enabled) value = v;
        }

        internal static TValue Read<TValue>(Vector2 v) => typeof(TValue) == typeof(float) ? (TValue)(object)v.x : (TValue)(object)v;

        public struct CallbackContext
        {
            private readonly InputActionPhase phase;
            private readonly Vector2 value;

            public CallbackContext(InputActionPhase phase, Vector2 value) { this.phase = phase; this.value = value; }

            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public TValue ReadValue<TValue>() where TValue : struct => Read<TValue>(value);
        }
    }
}
