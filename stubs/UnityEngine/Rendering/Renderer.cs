// Stand-in for Unity's Renderer, MeshRenderer and SpriteRenderer: materials, sprite, colour, order and bounds kept; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        // The shared materials (a new renderer has one plain material, as a scene object would).
        Material[] shared = { Material.Create("Default-Material") };

        public bool enabled = true;
        public int sortingOrder;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
        }

        // This renderer's own copy of its first material, made on first use as in Unity; changing it leaves the shared one alone.
        public Material material
        {
            get { return shared.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }

        // This renderer's own copies of all its materials (an empty slot stays empty, as in Unity).
        public Material[] materials
        {
            get
            {
                Material[] list = new Material[shared.Length];
                for (int i = 0; i < list.Length; i++) list[i] = Own(i);
                return list;
            }
            set { shared = (Material[])value.Clone(); }
        }

        Material Own(int slot)
        {
            Material m = shared[slot];
            if (m == null || m.owner == this) return m;
            Material copy = new Material(m) { name = m.name + " (Instance)" };
            copy.owner = this;
            shared[slot] = copy;
            return copy;
        }

        // The world box: the local box placed at the transform's position and sized by its lossyScale (rotation is left out).
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds();
                Vector3 scale = transform.lossyScale;
                Vector3 size = Vector3.Scale(scale, local.size);
                return new Bounds(transform.position + Vector3.Scale(scale, local.center),
                                  new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
            }
        }

        // A unit cube, as Unity's default meshes are.
        internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.one); }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override Bounds LocalBounds() { return sprite != null ? sprite.bounds : new Bounds(Vector3.zero, Vector3.zero); }
    }
}
