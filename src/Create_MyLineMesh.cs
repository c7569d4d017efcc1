/*
 * Builds a flat strip mesh once in Start and attaches it to the MeshFilter. Each vertex pair spans
 * x from -0.5 to 0.5 at one z row. Each of the SplitMesh segments gets two triangles that join one
 * row to the next.
 */
using UnityEngine;

public class Create_MyLineMesh : MonoBehaviour
{

    public int SplitMesh = 1;                   //分割数

    Mesh mesh;                                  //Mesh

    // Use this for initialization
    void Start()
    {
        mesh = new Mesh();                                              //Mesh初期化
        // Four vertices per segment, filled two at a time, so the rows reach z = 2 * SplitMesh -
        // 1.
        Vector3[] vert = new Vector3[SplitMesh * 4];                    //頂点座標確保
        Vector2[] uv = new Vector2[SplitMesh * 4];                      //uv座標確保
        int[] tris = new int[3 * 2 * SplitMesh];                        //ポリゴン確保

        //Verts、UVなどを計算　1分割で２三角形使用
        for (int i = 0; i < SplitMesh * 4; i += 2)
        {
            // i / 2 is integer division, so both vertices of a pair share the same row z.
            vert[i] = new Vector3(-0.5f, 0, i / 2);
            vert[i + 1] = new Vector3(0.5f, 0, i / 2);

            // The cast comes after the integer division, so u steps by 1 / SplitMesh for each row.
            uv[i] = new Vector2((float)(i / 2) / SplitMesh, 0);
            uv[i + 1] = new Vector2((float)(i / 2) / SplitMesh, 1);
        }

        int t = 0;
        for (int i = 0; i < SplitMesh * 2; i += 2)
        {
            // With SplitMesh 1, the vertices are 0 and 1 at z 0 and 2 and 3 at z 1. The triangles
            // are (0,2,1) and (2,3,1), which make one unit quad.
            tris[t] = i;
            tris[t + 1] = 2 + i;
            tris[t + 2] = 1 + i;
            tris[t + 3] = 2 + i;
            tris[t + 4] = 3 + i;
            tris[t + 5] = 1 + i;
            t += 6;
        }

        mesh.vertices = vert;                                                               //vert代入
        mesh.uv = uv;                                                                       //uv代入
        mesh.triangles = tris;                                                              //ポリゴン代入
        // sharedMesh attaches this mesh directly, so any other user of that MeshFilter's shared
        // mesh sees the same object.
        GetComponent<MeshFilter>().sharedMesh = mesh;                                       //MeshFilterにMesh取り付け
        GetComponent<MeshFilter>().sharedMesh.name = "MyLineMesh";                          //Mesh登録
    }

    // Update is called once per frame
    void Update()
    {

    }
}
