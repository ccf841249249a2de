// Stand-in for Unity's TextMesh: the text and colour kept for the code to read; it brings its MeshRenderer as in Unity.
namespace UnityEngine
{
    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
