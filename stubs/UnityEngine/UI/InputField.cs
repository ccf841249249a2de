// Stand-in for Unity's UI InputField: the text typed into it.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
