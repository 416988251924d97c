// Stand-in for UnityEngine.UI, the engine's UI components: the members that the scripts use. The
// engine stand-in's layout pass calls CalculateLayoutInputHorizontal of the active layout groups.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Toggle : Behaviour { }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
        public Vector2 spacing;
        public RectOffset padding = new RectOffset();
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void CalculateLayoutInputHorizontal() { }
    }
}
