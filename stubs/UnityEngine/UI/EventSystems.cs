// Stand-in for UnityEngine.EventSystems: the event system (the mouse, through each PhysicsRaycaster's camera, onto 3D colliders' EventTriggers), event data and EventTrigger.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        // Like Unity's input module: the pointer is over an object when a raycaster hits one under the mouse.
        public bool IsPointerOverGameObject() => ObjectUnder(Input.mousePosition) != null;
        /// <summary>
        /// pointerId is ignored in this stub and the mouse position is always tested; Unity checks
        /// the pointer or touch with that id.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();

        public int pixelDragThreshold = 10;

        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }

        // The standalone input module's part for the left button: press, drag and click go to the EventTriggers of the object hit under the pointer.
        GameObject pressed;
        Vector2 pressPosition, lastPosition;
        bool dragging;

        void Update()
        {
            if (current != this) return;
            Vector2 position = Input.mousePosition;
            var data = new PointerEventData(this) { position = position, delta = position - lastPosition };
            if (Input.GetMouseButtonDown(0))
            {
                pressed = HandlerUnder(position);
                pressPosition = position;
                dragging = false;
                Send(pressed, t => t.OnPointerDown(data));
            }
            if (pressed != null && Input.GetMouseButton(0) && position != lastPosition)
            {
                if (!dragging && (position - pressPosition).magnitude >= pixelDragThreshold)
                {
                    dragging = true;
                    Send(pressed, t => t.OnBeginDrag(data));
                }
                if (dragging) Send(pressed, t => t.OnDrag(data));
            }
            if (pressed != null && Input.GetMouseButtonUp(0))
            {
                var target = pressed;
                pressed = null;
                Send(target, t => t.OnPointerUp(data));
                if (HandlerUnder(position) == target) Send(target, t => t.OnPointerClick(data));
                if (dragging) Send(target, t => t.OnEndDrag(data));
                dragging = false;
            }
            lastPosition = position;
        }

        static void Send(GameObject go, Action<EventTrigger> handler)
        {
            if (go == null) return;
            // Only EventTrigger components get the events in this stub; Unity's event system also
            // delivers them to any component implementing the matching pointer or drag handler
            // interface.
            foreach (var trigger in go.GetComponents<EventTrigger>()) if (trigger.isActiveAndEnabled) handler(trigger);
        }

        static GameObject HandlerUnder(Vector2 position)
        {
            var trigger = ObjectUnder(position)?.GetComponentInParent<EventTrigger>();
            return trigger != null ? trigger.gameObject : null;
        }

        // The object the first raycaster with a hit sees under the pointer.
        static GameObject ObjectUnder(Vector2 position)
        {
            foreach (var raycaster in FindObjectsOfType<PhysicsRaycaster>())
            {
                var camera = raycaster.GetComponent<Camera>();
                if (camera == null || !raycaster.enabled) continue;
                // The first raycaster in FindObjectsOfType order that hits anything wins in this
                // stub. Unity gathers the hits from every raycaster and orders them by camera
                // depth and distance.
                if (Physics.Raycast(camera.ScreenPointToRay(position), out RaycastHit hit, Mathf.Infinity, raycaster.eventMask)) return hit.collider.gameObject;
            }
            return null;
        }
    }

    /// <summary>On a camera: the event system's pointer hits 3D colliders seen by it.</summary>
    public class PhysicsRaycaster : MonoBehaviour
    {
        public LayerMask eventMask = -1;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public enum EventTriggerType { PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, BeginDrag = 13, EndDrag = 14 }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == id) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
        public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
        public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
        public virtual void OnBeginDrag(PointerEventData eventData) => Execute(EventTriggerType.BeginDrag, eventData);
        public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
        public virtual void OnEndDrag(PointerEventData eventData) => Execute(EventTriggerType.EndDrag, eventData);
    }
}
