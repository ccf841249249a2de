// Stand-in for Unity's LineRenderer: the points, start width and start colour kept for the code to read.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public float startWidth = 1f;
        public Color startColor = Color.white;

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public Vector3 GetPosition(int index) { return positions[index]; }
    }
}
