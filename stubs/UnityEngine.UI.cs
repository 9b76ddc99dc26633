// Stand-in for Unity's UI, events and event triggers, with only what the game calls; it is not
// Unity. The host presses buttons and sends drags through them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction m_Calls;

        public void AddListener(UnityAction call)
        {
            m_Calls += call;
        }

        public void Invoke()
        {
            m_Calls?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> m_Calls;

        public void AddListener(UnityAction<T0> call)
        {
            m_Calls += call;
        }

        public void Invoke(T0 arg0)
        {
            m_Calls?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Takes no EventSystem here, while Unity's BaseEventData constructor needs one.
    /// </summary>
    public class BaseEventData
    {
    }

    /// <summary>
    /// Only Drag and EndDrag here, as 0 and 1; Unity's EventTriggerType has many more entries and
    /// gives these other values.
    /// </summary>
    public enum EventTriggerType
    {
        Drag,
        EndDrag
    }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers = new List<Entry>();

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        internal void Execute(EventTriggerType id, BaseEventData eventData)
        {
            triggers.FindAll(entry => entry.eventID == id).ForEach(entry => entry.callback.Invoke(eventData));
        }
    }
}
