/*
 * Splits the object's mesh into six submeshes of six triangle indices each, and gives each one its
 * own material slot, starting from the shared material. Then ItemTexture goes only on the third
 * slot. This runs once from Start.
 */
using UnityEngine;
public class BoxShaderDivided : MonoBehaviour
{
    public Texture ItemTexture;
    // Use this for initialization
    void Start()
    {
        RandomTexture();
    }
    /// <summary>
    /// Copies an inclusive range: StartIndex 6 and EndIndex 11 give six entries, taken from indices
    /// 6 to 11.
    /// </summary>
    public int[] GetRangeArray(int[] SourceArray, int StartIndex, int EndIndex)
    {
        int[] Result = new int[(EndIndex - StartIndex) + 1];
        for (int i = 0; i <= EndIndex - StartIndex; i++)
        {
            Result[i] = SourceArray[i + StartIndex];
        }
        return Result;
    }
    public void RandomTexture()
    {
        Mesh _mesh = new Mesh();
        // MeshFilter.mesh returns this object's own mesh instance, so the shared asset is
        // untouched. The Mesh created above is simply replaced.
        _mesh = gameObject.GetComponent<MeshFilter>().mesh;
        _mesh.subMeshCount = 6;
        // Every face starts from the block's own material.
        Material face = gameObject.GetComponent<MeshRenderer>().sharedMaterial;
        gameObject.GetComponent<MeshRenderer>().materials = new Material[] { face, face, face, face, face, face };

        int[] allTriangles = _mesh.triangles;
        _mesh.SetTriangles(GetRangeArray(allTriangles, 0, 5), 0);
        _mesh.SetTriangles(GetRangeArray(allTriangles, 6, 11), 1);
        _mesh.SetTriangles(GetRangeArray(allTriangles, 12, 17), 2);
        _mesh.SetTriangles(GetRangeArray(allTriangles, 18, 23), 3);
        _mesh.SetTriangles(GetRangeArray(allTriangles, 24, 29), 4);
        _mesh.SetTriangles(GetRangeArray(allTriangles, 30, 35), 5);
        // Slot 2 matches the submesh built from triangle indices 12 to 17.
        gameObject.GetComponent<MeshRenderer>().materials[2].mainTexture = ItemTexture;
    }

}
