// Stand-in for UnityEngine.EventSystems.EventTrigger: inspector-wired callbacks run on pointer down and up.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only pointer down and up exist here, with Unity's numbers for them. Unity's EventTriggerType
    /// also has many other events, such as enter, exit, drag, scroll and select, and its
    /// EventTrigger handles all of them.
    /// </summary>
    public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] private List<Entry> m_Delegates = new List<Entry>();

        /// <summary>The PointerDown entry's callback, made when missing (what a view wires with on="PointerDown=Type.Method").</summary>
        public TriggerEvent PointerDown { get { return Callback(EventTriggerType.PointerDown); } }

        /// <summary>The PointerUp entry's callback (on="PointerUp=Type.Method").</summary>
        public TriggerEvent PointerUp { get { return Callback(EventTriggerType.PointerUp); } }

        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }

        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

        private TriggerEvent Callback(EventTriggerType id)
        {
            Entry e = m_Delegates.Find(x => x.eventID == id);
            if (e == null)
                m_Delegates.Add(e = new Entry { eventID = id });
            return e.callback;
        }

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in m_Delegates.ToArray())
                if (e.eventID == id && e.callback != null)
                    e.callback.Invoke(eventData);
        }
    }
}
