// Stand-in for Unity's Mesh and MeshFilter: triangle index lists per submesh; no vertices are drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        readonly List<int[]> subMeshes = new List<int[]> { new int[0] };

        // The filter this mesh is the own copy of (see MeshFilter.mesh).
        internal MeshFilter owner;

        public Mesh() { }

        Mesh(Mesh source)
        {
            name = source.name + " Instance";
            subMeshes.Clear();
            foreach (int[] t in source.subMeshes) subMeshes.Add((int[])t.Clone());
        }

        public int subMeshCount
        {
            get { return subMeshes.Count; }
            set
            {
                while (subMeshes.Count > value && subMeshes.Count > 1) subMeshes.RemoveAt(subMeshes.Count - 1);
                while (subMeshes.Count < value) subMeshes.Add(new int[0]);
            }
        }

        // Get: every submesh's indices in order. Set: one submesh holding them all.
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] t in subMeshes) all.AddRange(t);
                return all.ToArray();
            }
            set
            {
                subMeshes.Clear();
                subMeshes.Add((int[])value.Clone());
            }
        }

        public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = (int[])triangles.Clone(); }

        internal Mesh Copy() { return new Mesh(this); }
    }

    public sealed class MeshFilter : Component
    {
        Mesh meshValue;

        // This filter's own copy of its mesh, made on first use as in Unity (an empty mesh when none is set).
        public Mesh mesh
        {
            get
            {
                if (meshValue == null) meshValue = new Mesh();
                else if (meshValue.owner == this) return meshValue;
                else meshValue = meshValue.Copy();
                meshValue.owner = this;
                return meshValue;
            }
            set { meshValue = value; }
        }
    }
}
