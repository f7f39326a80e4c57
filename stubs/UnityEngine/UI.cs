// Stand-in for the Unity engine's UI: Text holds the string it shows, Button is only a piece of the
// scene; the host sends a button's messages itself.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Button : Component
    {
    }
}
