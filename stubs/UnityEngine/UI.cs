// Stand-in for the Unity engine's UI components: they hold what the screen shows, nothing is drawn.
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
        public Sprite overrideSprite;
    }

    public class Button : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
