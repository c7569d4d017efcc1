/*
 * Makes UI text shake. Every 0.05 seconds Update marks the Graphic's vertices dirty, and the
 * rebuild calls ModifyMesh, which shifts each character's vertices by 1.5 units in a random
 * direction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextController : BaseMeshEffect
{    
    
    private float radius = 1.5f;    //振幅の広さ
    float time = 0;

    public override void ModifyMesh(VertexHelper vh)
    {
        if(!IsActive())
            return;
        
        //Listに格納
        List<UIVertex> vertices = new List<UIVertex>();
        vh.GetUIVertexStream(vertices);

        //振動処理
        TextMove(ref vertices);

        //ClearしてListを代入
        vh.Clear();
        // The list comes from the freshly generated mesh on each rebuild, so new offsets replace
        // the previous ones instead of piling up.
        vh.AddUIVertexTriangleStream(vertices);
    }

    //テキストを振動させるメソッド
    private void TextMove(ref List<UIVertex> vertices)
    {
        
        //1文字あたりの頂点数
        int nRange = 6;
        
        //頂点のindex
        int nIndex = 0;

        // Steps one glyph at a time, taking six vertices per glyph because the triangle stream
        // lists each quad as two triangles; nIndex works out to i + j.
        for (int i = 0; i < vertices.Count; i += nRange)
        {
            //ランダムな角度を決める
            float randAngle = Random.Range(0, 360) * Mathf.Deg2Rad;

            //移動させるベクトル
            Vector3 moveVec = new Vector3(
                radius * Mathf.Cos(randAngle),
                radius * Mathf.Sin(randAngle), 
                0);

            //6つの頂点に振動ベクトルを足す
            for (int j = 0; j < nRange; j++)
            {
                nIndex = j + (i / nRange) * nRange;
                UIVertex v = vertices[nIndex];
                v.position += moveVec;
                vertices[nIndex] = v;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //updateで実行することで動きを出す
        time += Time.deltaTime;

        if (time > 0.05f)
        {
            time = 0;
            //値が変更されたときに実行
            this.GetComponent<Graphic>().SetVerticesDirty();
        
        }
    }
}
