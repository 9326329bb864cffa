// Stand-in for the Standard Assets image effects Vortex and MotionBlur (UnityStandardAssets.ImageEffects): they hold their settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Vortex : MonoBehaviour
    {
        public static Vortex instance;
        public float angle;

        void Awake()
        {
            instance = this;
        }
    }

    public class MotionBlur : MonoBehaviour
    {
        public static MotionBlur instance;
        public float blurAmount;

        void Awake()
        {
            instance = this;
        }
    }
}
