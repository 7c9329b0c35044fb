// Stand-in for Unity's UI components: Text, Image and Button hold their state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
        public Color color { get; set; }
    }

    public class Image : Component
    {
        public Color color { get; set; }
    }

    public class Button : Component
    {
        public bool interactable { get; set; } = true;
    }
}
