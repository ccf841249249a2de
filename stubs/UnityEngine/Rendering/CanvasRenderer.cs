// Stand-in for Unity's CanvasRenderer: the alpha of a UI element kept for the code to read.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        float alpha = 1f;

        public float GetAlpha() { return alpha; }

        public void SetAlpha(float alpha) { this.alpha = alpha; }
    }
}
