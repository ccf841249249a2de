// Stand-in for Unity's Material: a named colour and main texture kept for the code to read; no shader runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // The renderer this material is the own copy of (see Renderer.material).
        internal Renderer owner;

        public Texture mainTexture;

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            foreach (KeyValuePair<string, Color> pair in source.colors) colors[pair.Key] = pair.Value;
        }

        Material(string name) { this.name = name; }

        // Stand-in only: the host makes a material asset (white, no texture).
        public static Material Create(string name) { return new Material(name); }

        // The main colour is the "_Color" property.
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }

        internal override Object MemberwiseCloneObject()
        {
            Material copy = new Material(this);
            copy.name = name + "(Clone)";
            return copy;
        }
    }
}
