/*
 * Every frame, rewrites the MeshFilter's mesh as a ring band: even-index vertices lie on an inner
 * circle at y 0, odd-index ones on an outer circle at y Height. The vertex count must be even,
 * since each pass writes i and i + 1.
 */
using UnityEngine;

public class BM_WaveEffect : MonoBehaviour
{

    public float OutSize = 1.0f;
    public float InSize;
    public float Height;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //円のVertex列を生成
        Mesh MyMesh = GetComponent<MeshFilter>().mesh;

        //Verts、UVなどを生成
        Vector3[] verts = MyMesh.vertices;
        for (int i = 0; i < verts.Length; i += 2)
        {
            float rad = (float)i / verts.Length * 4 * Mathf.PI;
            // InSize acts as a fraction of OutSize that Mathf.Lerp clamps to 0..1. For example,
            // OutSize 2 and InSize 0.25 give an inner radius of 0.5.
            verts[i].x = Mathf.Cos(rad) * Mathf.Lerp(0, OutSize, InSize);
            verts[i].y = 0;
            verts[i].z = Mathf.Sin(rad) * Mathf.Lerp(0, OutSize, InSize);

            verts[i + 1].x = Mathf.Cos(rad) * OutSize;
            verts[i + 1].y = Height;
            verts[i + 1].z = Mathf.Sin(rad) * OutSize;
        }

        // Mesh.vertices hands back a copy, so the edited array only takes effect once it is
        // assigned back.
        MyMesh.vertices = verts;
    }
}
