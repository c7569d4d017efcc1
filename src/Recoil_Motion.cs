using UnityEngine;

public class Recoil_Motion : MonoBehaviour
{
    /// <summary>
    /// A one-shot trigger: any script sets it, and the next Update plays the animation once and
    /// clears it.
    /// </summary>
    public static bool Recoil_enabled; //リコイルアニメーション再生フラグ
    private Animation anim; //コンポーネント

    void Start()
    {
        Recoil_enabled = false; //アニメーションの再生フラグを初期化

        anim = GetComponent<Animation>(); 
    }

    // Update is called once per frame
    void Update()
    {
        //フラグが立ったらリコイルアニメーションを再生する
        if (Recoil_enabled)
        {
            anim.Play();
            Recoil_enabled = false; //二度再生しないように
        }

        
    }
}
