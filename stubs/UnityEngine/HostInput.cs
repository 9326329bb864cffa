// Stand-in for the Unity engine (UnityEngine): Host.Click, a tap on a UI object through the event system.
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        // The nearest click handler at or above go gets it, while /EventSystem is active, go is active and
        // its Graphic, if any, is a raycast target. Mouse button 0 reads down during the next Step.
        public static bool Click(GameObject go)
        {
            mouseDown = true;
            Graphic g = go.GetComponent<Graphic>();
            if (GameObject.Find("/EventSystem") == null || !go.activeInHierarchy || g != null && !g.raycastTarget) return false;
            return ExecuteEvents.ExecuteHierarchy(go, new PointerEventData(), ExecuteEvents.pointerClickHandler) is not null;
        }
    }
}
