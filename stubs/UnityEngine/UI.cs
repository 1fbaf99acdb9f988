// Stand-in for Unity's UI: UnityEvents, the EventSystem with its selection and the select /
// deselect events that an EventTrigger passes on, and the Selectable, Button, Toggle and Text
// components.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class EventSystem : MonoBehaviour
    {
        private static EventSystem sceneSystem;
        private GameObject selected;
        private bool alreadySelecting;

        public EventSystem() { sceneSystem = this; }

        /// <summary>The scene's event system, null when it has none.</summary>
        public static EventSystem current => sceneSystem ? sceneSystem : null;

        public GameObject currentSelectedGameObject => selected;

        /// <summary>Sends deselect to the old selection, then select to the new one; inactive objects get none.</summary>
        public void SetSelectedGameObject(GameObject target)
        {
            if (alreadySelecting || target == selected) return;
            alreadySelecting = true;
            Send(selected, EventTriggerType.Deselect);
            selected = target;
            Send(selected, EventTriggerType.Select);
            alreadySelecting = false;
        }

        private static void Send(GameObject target, EventTriggerType type)
        {
            if (!target || !target.activeInHierarchy) return;
            EventTrigger trigger = target.GetComponent<EventTrigger>();
            if (trigger == null) return;
            foreach (EventTrigger.Entry entry in trigger.triggers)
                if (entry.eventID == type) entry.callback.Invoke(new BaseEventData());
        }
    }

    public enum EventTriggerType { Select, Deselect }

    /// <summary>Passes the object's select and deselect events on to the listeners the scene wires.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        /// <summary>Makes this the event system's selection.</summary>
        public void Select() => EventSystems.EventSystem.current?.SetSelectedGameObject(gameObject);

        /// <summary>The selected look; a blank placeholder has nothing to change.</summary>
        public virtual void OnSelect(EventSystems.BaseEventData eventData) { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }

        private bool on = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Fires onValueChanged when the value changes.</summary>
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
