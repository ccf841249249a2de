// Stand-in for Unity's UI Text: the string it shows (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
