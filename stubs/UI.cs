// Stand-in for the game engine's UI components (UnityEngine.UI): each only holds what it shows.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Button : Component { }
}
