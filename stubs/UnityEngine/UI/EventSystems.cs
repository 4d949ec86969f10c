// Stand-in for the Unity engine (not the real engine): UI event data, handler interfaces, EventTrigger and selection.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components (a MonoBehaviour, as in the engine).</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>Active in the hierarchy and enabled.</summary>
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData() { }

        /// <summary>The object the event is sent to (the stand-in sets it when it sends one).</summary>
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData() { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6,
        Scroll = 7, UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12,
        BeginDrag = 13, EndDrag = 14, Submit = 15, Cancel = 16
    }

    /// <summary>Calls the listeners of its entries for the events sent to its object.</summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, ISelectHandler, IDeselectHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        List<Entry> entries;

        public List<Entry> triggers
        {
            get { return entries ?? (entries = new List<Entry>()); }
            set { entries = value; }
        }

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
                if (e != null && e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
        public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
    }

    /// <summary>
    /// The stand-in's event dispatch (the engine's EventSystem/ExecuteEvents): sends an event to every active
    /// component of an object that handles it, and keeps the selected object, sending Deselect to the old one
    /// and Select to the new one.
    /// </summary>
    public static class UIEvents
    {
        static GameObject selected;

        static UIEvents() { EngineHost.ResetHooks += () => selected = null; }

        /// <summary>The selected object (null if none or destroyed).</summary>
        public static GameObject Selected { get { return selected == null ? null : selected; } }

        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c == null || !(c is T handler)) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                call(handler);
            }
        }

        static PointerEventData Pointer(GameObject go) { return new PointerEventData { selectedObject = go }; }

        /// <summary>
        /// A tap on the object: the selection moves to it if it can be selected (else it is cleared, which ends an
        /// edit in progress), then pointer down and click.
        /// </summary>
        public static void Click(GameObject go)
        {
            bool selectable = false;
            Send<ISelectHandler>(go, h => selectable = true);
            SetSelected(selectable ? go : null);
            PointerEventData data = Pointer(go);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
        }

        /// <summary>Makes the object the selected one (null clears the selection).</summary>
        public static void SetSelected(GameObject go)
        {
            GameObject old = Selected;
            if (old == go) return;
            selected = go;
            if (old != null) { BaseEventData d = new BaseEventData { selectedObject = old }; Send<IDeselectHandler>(old, h => h.OnDeselect(d)); }
            if (go != null) { BaseEventData d = new BaseEventData { selectedObject = go }; Send<ISelectHandler>(go, h => h.OnSelect(d)); }
        }
    }
}
