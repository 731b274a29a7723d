// Stand-in for the Unity engine's UI module, which is not part of this project: the widgets keep
// what the scripts set, for the host to show.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        internal override string Show()
        {
            return "image" + (sprite ? " " + sprite.name : "") + " fill " + EngineHost.Number(fillAmount);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";

        internal override string Show()
        {
            return "text \"" + text + "\"";
        }
    }

    public class Button : Behaviour
    {
        internal override string Show()
        {
            return "button";
        }
    }
}
