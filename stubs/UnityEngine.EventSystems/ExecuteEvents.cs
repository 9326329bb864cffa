// Stand-in for Unity's event system (UnityEngine.EventSystems): click handlers, event data and ExecuteEvents.
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public class UIBehaviour : MonoBehaviour
    {
        public bool IsDestroyed()
        {
            return this == null;
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler =
            (h, d) => h.OnPointerClick((PointerEventData)d);

        // Sends the event to the enabled handlers of the nearest object at or above root that has any;
        // returns that object, or null. A handler's exception is logged, as Unity does.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                bool sent = false;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (!(c is T h) || c is Behaviour b && !b.enabled) continue;
                    sent = true;
                    try
                    {
                        callbackFunction(h, eventData);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e);
                    }
                }
                if (sent) return t.gameObject;
            }
            return null;
        }
    }
}
