// Stand-in for the engine's UI components (UnityEngine.UI): each holds what the scripts set on it.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Color color;
    }
}
