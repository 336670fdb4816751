// Stands in for the Unity engine's UI: texts, images and buttons, without drawing them.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Image image
        {
            // Unity returns the target graphic; here, the Image on this object.
            get { return GetComponent<Image> (); }
        }
    }
}
