// Stand-in for Unity's Sprite: a blank placeholder with a name and a size in world units.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Sprite() { }

        // The local box, centred on the pivot (the sprite's centre).
        public Bounds bounds { get; private set; }

        // Stand-in only: the host makes a sprite asset of width x height world units.
        public static Sprite Create(string name, float width, float height)
        {
            return new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f)) };
        }
    }
}
