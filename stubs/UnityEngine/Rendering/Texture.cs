// Stand-in for Unity's Texture and Texture2D: a blank image with a size; no pixels are kept.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal Texture(int width, int height) { this.width = width; this.height = height; }

        public int width { get; }
        public int height { get; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }
    }
}
