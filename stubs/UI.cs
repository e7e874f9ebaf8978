// Stand-in for the Unity engine's UI components: they hold what the screen would show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public RectTransform rectTransform => transform as RectTransform;
    }

    /// <summary>What a press calls is the host's (the scene's onClick list); the button is pressable while shown and enabled.</summary>
    public class Button : Behaviour { }
}
