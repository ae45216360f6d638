// Stand-in for Unity's UI package (UnityEngine.UI): the fields of Text, Image, Slider and InputField
// that src/ reads and writes. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
