// Stand-in for Unity's UI (UnityEngine.UI): the state each element shows.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;

        public float fillAmount
        {
            get => fill;
            set => fill = value < 0f ? 0f : value > 1f ? 1f : value;
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;

        public Texture mainTexture => texture ?? Texture2D.white;
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
    }

    public class Button : Behaviour
    {
        Image target;
        public bool interactable = true;
        public ColorBlock colors;

        public Image image
        {
            // With no target set, this falls back to the object's Image. Unity returns only the
            // assigned target graphic.
            get => target ?? GetComponent<Image>();
            set => target = value;
        }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class LayoutGroup : Behaviour
    {
    }
}
