// Stand-in for Unity's UnityEngine.UI (no Unity runs here): the text and image components the scripts set.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
    }
}
