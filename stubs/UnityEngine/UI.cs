// Stand-in for Unity's UI (UnityEngine.UI): Text, Image, CanvasGroup. They keep what the scripts set.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public sealed class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
