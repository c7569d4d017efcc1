/*
 * Plays a one-shot sound whenever the static Hit_counter moves away from the last value seen here.
 * Other scripts, such as TargetBalloon.HitRay, raise that counter. The clip is chosen once in
 * Start from Gun_Type.Gun_Type_Num.
 */
using UnityEngine;

public class SE_Controller : MonoBehaviour
{
    int comparison_num;         //比較値

    public AudioClip explosion_SE;              //対象のオーディオファイル
    AudioClip useSE;                            //どのSEを使うか
    AudioSource audioSource;                    //アタッチされているAudioSource
    [SerializeField]
    AudioClip balloonExplostion_SE;                     //バルーンモードのSE
    public static int Hit_counter;

    void Start()
    {
        // Static fields outlive the scene, so both counters are zeroed together at start.
        Hit_counter = 0;
        comparison_num = 0;

        //AudioSourceコンポーネントを取得
        audioSource = GetComponent<AudioSource>();

        //使用するSEを選択
        if (Gun_Type.Gun_Type_Num != 3)
        {
            useSE = explosion_SE;
            return;
        }
        else
        {
            // Gun type 3 alone uses the balloon clip.
            useSE = balloonExplostion_SE;
        }
    }

    void Update()
    {
        //物を壊したら、ＳＥを再生する
        if (Hit_counter != comparison_num)
        {
            // Several hits within one frame still produce only one sound, because the counters are
            // simply resynced.
            audioSource.PlayOneShot(useSE);
            comparison_num = Hit_counter;
        }
    }
}
