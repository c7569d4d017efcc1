using UnityEngine;

public class Flash : MonoBehaviour
{

    public float MaxSize = 1.0f;               //最大サイズ
    public float AnimationSpd = 0.1f;          //アニメーション再生速度

    float NowAnm;       //現在のアニメーション状況
    float t;            //時間

    Light pl;           //ライト

    // Use this for initialization
    void Start()
    {
        //最小サイズ設定
        Vector3 set_Scale = new Vector3(0, 0, 0);   //Scale
        transform.localScale = set_Scale;           //Scale設定

        pl = this.gameObject.GetComponent<Light>();     //Get  Light
    }

    // Update is called once per frame
    void Update()
    {
        //大きさ補間
        float scale = Mathf.Lerp(0.0f, MaxSize, Mathf.Min(t, 1.0f));
        // The weight stays clamped at 0 until t exceeds 1, so the shrink toward MaxSize / 2 starts
        // on the sixth frame.
        scale = Mathf.Lerp(scale, MaxSize / 2.0f, Mathf.Min(t - 1.0f, 1.0f));
        scale = Mathf.Lerp(scale, 0.0f, NowAnm);
        // Steps are counted per frame, not per second, so the animation length follows the frame
        // rate.
        t += 0.25f;

        //大きさ設定
        Vector3 set_Scale = new Vector3(scale, scale, scale);   //Scale
        transform.localScale = set_Scale;                       //Scale設定

        //光源の明るさ設定
        if (pl != null)
        {
            pl.intensity = scale * 0.1f;
        }

        //アニメーション更新
        this.NowAnm += AnimationSpd;

        //再生終了でObjectを削除
        if (NowAnm > 1.0f)
        {
            // With AnimationSpd 0.1 the flash lasts about ten frames.
            Destroy(this.gameObject);
        }
    }
}
