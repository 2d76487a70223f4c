// Stand-in for Unity: the UI components the scripts read and set. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        Sprite overridden;

        public float fillAmount = 1f;
        public Sprite sprite;

        public Sprite overrideSprite
        {
            get { return overridden ?? sprite; }
            set { overridden = value; }
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Not clamped, unlike Unity's Slider, which keeps it between minValue and maxValue.
        /// </summary>
        public float value;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
