/*
 * Reloads the gun when the pointer stays over this button for half a second or when Bullet_Reload
 * is called. The button is shown only while Bullet_Set.bullet_num is 0 and no reload is running. A
 * reload spawns an effect and plays a sound; for gun types 1 to 3 it also attaches the effect to
 * that type's boss object. It then starts Reload_loading, which sets the shared Reloading flags at
 * once, waits two seconds, refills 160 bullets, re-arms the beam and clears the flags. While
 * Reloading is set, Update keeps the hover gauge and the sound guard at zero, so the hover path
 * cannot start another reload until the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Reload : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    GameObject Child_object; //自分の子要素格納用オブジェクト
    /// <summary>
    /// The gauge fill is time / 2, full at two seconds, but a reload fires at 0.5 s when the fill
    /// is 0.25.
    /// </summary>
    private float time = 0; //0~2にするためにfloatで生成
    private bool reload_on_judge ; //ポインターがあったか
    public Image Guage; //Gageのvalueを使うため
    public Image Guage_Ground; //追加　1108
    public AudioClip SE; //リロード中のサウンド制御用
    public AudioClip Charge_SE;  //チャージ音用 1022
    public Transform SAR; //エフェクト用 1022
    public GameObject Reload_Effect; //エフェクト用 1022
    GameObject Gage_Ground1; //追加　1108
    GameObject Gage_Ground2;
    GameObject Gage_Ground3;
    GameObject Gage_Ground4;
    public GameObject Lazer_Gun_Boss; //ボス用
    public GameObject Ai_Chan_Boss; //ボス用 1022
    public GameObject Noja_Boss; //ボス用 1022
    public GameObject None_Boss; //追加　ボス用 1113
    private GameObject reload_Txt; //追加　1113
    private float color_time; //追加　ボタンを明るくする時間用
    /// <summary>
    /// Stops a second reload within one hover; cleared whenever the pointer is off or a reload is
    /// running.
    /// </summary>
    private bool sound = false; //追加  重複を避けるためのフラグ 1022
    private Button this_Btn;

    private void Awake()
    {
        // Looked up in Awake because GameObject.Find only returns active objects and Start
        // deactivates this one.
        reload_Txt = GameObject.Find("Canvas/Reload_Image"); //追加　1113

    }

    // Start is called before the first frame update
    void Start()
    {
        reload_Txt.SetActive(false); //追加　1113

        //ゲージが上がる時間
        time = 0;

        color_time = 0; //追加　1111

        sound = false; //サウンドのフラグ


        // Four gauge backgrounds found by hierarchy path; Update shows and hides them together
        // with the button.
        Gage_Ground1 = GameObject.Find("Canvas/Canvas"); //追加　1108
        Gage_Ground2 = GameObject.Find("Canvas/Canvas (1)"); //追加　1108
        Gage_Ground3 = GameObject.Find("Canvas/Canvas (2)"); //追加　1108
        Gage_Ground4 = GameObject.Find("Canvas/Canvas (3)"); //追加　1108

        this_Btn = GetComponent<Button>(); //追加　1111

    }

    // Update is called once per frame
    void Update()
    {

        //リロード中は光らせない - 追加 リロードボタンを押せるときは光る
        if (!Game_Manager.Reloading)
        {
            color_time += Time.deltaTime;
            // The blue channel is 1 - sin(pi * t), with a period of two seconds: t = 0.5 gives
            // blue 0 (a yellow tint), t = 1 gives 1 again. color_time keeps growing across
            // reloads.
            this_Btn.image.color = new Color(1, 1, 1 - Mathf.Sin(Mathf.PI * color_time));
        }


        // Time accumulates only while hovering and not reloading.
        if (reload_on_judge && !Game_Manager.Reloading) //リロード中の判定を防ぐ
        {
            time += Time.deltaTime;
            //ゲージを増やす
            Guage.fillAmount = time / 2;
        }
        else if (!reload_on_judge || Game_Manager.Reloading)
        {
            // Any exit or running reload clears the gauge and re-arms the sound guard.
            time = 0;
            Guage.fillAmount = 0;
            sound = false; //リロードのサウンドのフラグ

        }


        // At half a second of hover the reload begins, once per hover, because sound blocks
        // repeats until the next reset.
        if (time >= 0.5f && !sound)
        {

            // Spawned at SAR; gun type 0 leaves it there, and any type outside 0 to 3 also leaves
            // it there with no sound.
            GameObject Effect = Instantiate(Reload_Effect, SAR.position, SAR.rotation);

            switch (Gun_Type.Gun_Type_Num)
            {
                case 0:
                    GetComponent<AudioSource>().PlayOneShot(SE);
                    break;

                case 1:
                    GetComponent<AudioSource>().PlayOneShot(Charge_SE);

                    // Parenting to the boss and zeroing localPosition puts the effect on the
                    // boss's origin, and localScale 1 is then relative to the boss.
                    Effect.transform.parent = Ai_Chan_Boss.transform; //Ai-chanの子要素でテレキネシス!!

                    Effect.transform.localPosition = new Vector3(0, 0, 0); //エフェクトの位置をボスと同調 Local変換じゃないと移動できない！！


                    Effect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1); //エフェクトのサイズを変更

                    Animation_controller.Next_Stage = true; //追加　次の問題に行ったよ
                    break;

                case 2:
                    GetComponent<AudioSource>().PlayOneShot(Charge_SE);

                    Effect.transform.parent = Noja_Boss.transform; //ボスの子要素にする

                    Effect.transform.localPosition = new Vector3(0, 0, 0); //エフェクトの位置をボスと同調 Local変換じゃないと移動できない！！


                    Effect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1); //エフェクトのサイズを変更

                    Animation_controller.Next_Stage = true; //追加　次の問題に行ったよ

                    break;

                case 3: //Noneだったら
                    GetComponent<AudioSource>().PlayOneShot(Charge_SE);

                    Effect.transform.parent = None_Boss.transform; //追加　1113 ボスの子要素にする

                    Effect.transform.localPosition = new Vector3(0, 0, 0); //追加　1113 エフェクトの位置をボスと同調 Local変換じゃないと移動できない！！


                    Effect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1); //追加　1113 エフェクトのサイズを変更

                    Animation_controller.Next_Stage = true; //追加　1113 次の問題に行ったよ
                    break;
            }


            

            sound = true; //リロードのサウンド

            HeadLookController.look_pos_change = true; //追加　1113　ボスの視点リロードの目線

            // The coroutine is started by name; StartCoroutine runs it up to its first yield
            // immediately, so Reloading is already true on the next frame.
            StartCoroutine("Reload_loading");

        }
 
        
        //Bulletが0発でかつリロードしていないかどうか判定
        if (Bullet_Set.bullet_num == 0 && !Game_Manager.Reloading)
        {
            Gage_Ground1.SetActive(true); //追加　1108
            Gage_Ground2.SetActive(true); //追加　1108
            Gage_Ground3.SetActive(true); //追加　1108
            Gage_Ground4.SetActive(true); //追加　1108
          
            reload_Txt.SetActive(true); //追加　1113

            GetComponent<Button>().enabled = true; //追加
            GetComponent<Image>().enabled = true; //追加
        }
        else if (Bullet_Set.bullet_num != 0 || Game_Manager.Reloading)
        {
            Gage_Ground1.SetActive(false); //追加　1108
            Gage_Ground2.SetActive(false); //追加　1108
            Gage_Ground3.SetActive(false); //追加　1108
            Gage_Ground4.SetActive(false); //追加　1108
            
            reload_Txt.SetActive(false); //追加　1113

            GetComponent<Button>().enabled = false; //追加
            GetComponent<Image>().enabled = false; //追加
        }
    }

    /// <summary>
    /// Button entry with the same effect, sound and coroutine as the hover path, guarded only by
    /// sound.
    /// </summary>
    public void Bullet_Reload()
    {
        if (!sound)
        {
            GameObject Effect = Instantiate(Reload_Effect, SAR.position, SAR.rotation);
            switch (Gun_Type.Gun_Type_Num)
            {
                case 0:
                    GetComponent<AudioSource>().PlayOneShot(SE);
                    break;

                case 1:
                    GetComponent<AudioSource>().PlayOneShot(Charge_SE);

                    Effect.transform.parent = Ai_Chan_Boss.transform; //Ai-chanの子要素でテレキネシス!!

                    Effect.transform.localPosition = new Vector3(0, 0, 0); //エフェクトの位置をボスと同調 Local変換じゃないと移動できない！！


                    Effect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1); //エフェクトのサイズを変更

                    Animation_controller.Next_Stage = true; //追加　次の問題に行ったよ
                    break;

                case 2:
                    GetComponent<AudioSource>().PlayOneShot(Charge_SE);

                    Effect.transform.parent = Noja_Boss.transform; //ボスの子要素にする

                    Effect.transform.localPosition = new Vector3(0, 0, 0); //エフェクトの位置をボスと同調 Local変換じゃないと移動できない！！


                    Effect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1); //エフェクトのサイズを変更

                    Animation_controller.Next_Stage = true; //追加　次の問題に行ったよ

                    break;

                case 3: //Noneだったら
                    GetComponent<AudioSource>().PlayOneShot(Charge_SE);

                    Effect.transform.parent = None_Boss.transform; //追加　1113 ボスの子要素にする

                    Effect.transform.localPosition = new Vector3(0, 0, 0); //追加　1113 エフェクトの位置をボスと同調 Local変換じゃないと移動できない！！


                    Effect.GetComponent<Transform>().localScale = new Vector3(1, 1, 1); //追加　1113 エフェクトのサイズを変更

                    Animation_controller.Next_Stage = true; //追加　1113 次の問題に行ったよ
                    break;
            }
            sound = true;
            StartCoroutine("Reload_loading");
        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        reload_on_judge = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        reload_on_judge = false;
    }

    /// <summary>
    /// Sets the reload flags, waits 1.5 s plus 0.5 s, then restores ammo and the beam. Both
    /// Rotate_Gun and Rotate_for_AI read their flag and pull their Reload part back 0.08 in local z
    /// while it is true.
    /// </summary>
    IEnumerator Reload_loading()
    {
        Animation_controller.Animation_flag = true;
        Game_Manager.Reloading = true;
        Rotate_Gun.Reloading = Rotate_for_AI.Reloading = true;

        yield return new WaitForSeconds(1.5f);


        yield return new WaitForSeconds(0.5f);

        // Refill values mirror the stage resets: 160 bullets and a five-second beam.
        Bullet_Set.bullet_num = 160;
        //ビーム用
        Bullet_Set.Shot_Beam_time = 5;
        Bullet_Set.Shot_Beam = false;
        Bullet_Set.count_true = true; //カウント可能にする
        // Setting Shot_Beam_flag lets RayShot's Update call Shot again, where that component still
        // exists.
        Bullet_Set.Shot_Beam_flag = true;
        Game_Manager.Reloading = false;
        Rotate_Gun.Reloading = Rotate_for_AI.Reloading = false;

    }

}
