using UnityEngine;

/// <summary>
/// Draws a beam from the parent's position that grows longer and thinner each frame, following the
/// parent's rotation and scale.
/// </summary>
public class ShotParticle_Scale : MonoBehaviour
{

    LineRenderer LR;            //描画用

    float width;                //幅
    float length;               //長さ
    float time;                 //時間

    /// <summary>
    /// Captured once at Start in the parent's space, so later turns change the beam only through the
    /// parent's rotation, which is applied once.
    /// </summary>
    Vector3 forwad;             //向き

    // Use this for initialization
    void Start()
    {
        LR = transform.GetComponent<LineRenderer>();            //描画用LineRenderer取得

        width = 1.0f;           //初期幅
        length = 0.0f;          //初期長さ
        time = 0.0f;            //初期時間
        forwad = transform.localRotation * Vector3.forward;     //初期前方向

        //初期座標取得
        var quaternion = transform.parent.rotation;
        var direction = quaternion * forwad;

        // Length is 0 here, so the first frame draws a point at the parent.
        LR.SetPosition(0, transform.parent.position);
        LR.SetPosition(1, transform.parent.position + direction * transform.parent.localScale.z * length);
        LR.SetWidth(transform.parent.localScale.x *width, transform.parent.localScale.x *width);
    }

    // Update is called once per frame
    void Update()
    {
        //毎フレーム更新
        var quaternion = transform.parent.rotation;                 //移動可能Object座標取得
        var direction = quaternion * forwad;                        //座標回転

        LR.SetPosition(0, transform.parent.position);                                                                   //始点
        LR.SetPosition(1, transform.parent.position + direction * transform.parent.localScale.z *length);               //終点

        LR.SetWidth(transform.parent.localScale.x * width, transform.parent.localScale.x * width);                      //終点幅調整

        // The weight time² reaches 1 after about 20 frames, and the width is then 0; each step
        // also works on the already reduced width.
        width = Mathf.Lerp(width, 0.0f, time * time);     //幅変更
        // Adds 0.05625 per frame, scaled by the parent's z scale.
        length += 54.0f/960.0f;                                     //長さ変更
        time += 0.05f;                                              //時間更新

    }
}
