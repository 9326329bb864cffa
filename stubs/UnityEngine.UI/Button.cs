// Stand-in for Unity UI's controls (UnityEngine.UI): Button runs onClick on a click, Slider reports value changes.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : UIBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        // Clicks reach only enabled handlers (ExecuteEvents), so a disabled button stays silent.
        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public class Slider : UIBehaviour
    {
        float v;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return v; }
            set
            {
                if (v == value) return;
                v = value;
                onValueChanged.Invoke(v);
            }
        }
    }
}
