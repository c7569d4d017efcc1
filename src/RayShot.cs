/*
 * Fires a continuous mouse-aimed raycast beam while Bullet_Set.Shot_Beam_flag is set, but only
 * when Gun_Type_Num is 3; for any other type Start destroys the object. Each firing frame, Shot
 * drains RayShotTime in Limited mode, casts from the main camera through the mouse against the
 * Target and Bomb layers, and reports hits to balloon targets or to Bomb_Explosion. When the time
 * runs out, it clears the beam flag, zeroes the ammo and requests a reload. That hands control to
 * Reload, whose coroutine later sets Shot_Beam_flag again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RayShot : MonoBehaviour
{
    /// <summary>
    /// Static remaining beam seconds, reset to 5 in Start and on exhaustion, and also set by other
    /// classes.
    /// </summary>
    public static float RayShotTime; //レイの制限ビーム用
    [SerializeField] private GameObject main_Camera; //カメラ
    [SerializeField] private Slider slider; //Sliderオブジェクト
    int layerMask; //Rayのレイヤーマスク
    /// <summary>
    /// Last Target hit, so the explosion effect spawns only when the ray moves onto a different
    /// target.
    /// </summary>
    private GameObject oldObject; //Rayの照射したオブジェクトを保存するための変数
    Ray ray;
    [SerializeField] private GameObject Explosion_Effect;//爆発エフェクト

    // Use this for initialization
    void Start()
    {
        Bullet_Set.count_true = false; //カウントフラグを初期化

        //ビームの残り時間
        RayShotTime = 5;

        //Layerマスク
        layerMask = 1 << LayerMask.NameToLayer("Target") | 1 << LayerMask.NameToLayer("Bomb");

        if (Gun_Type.Gun_Type_Num != 3) //Noneモード以外だったらRayのオブジェクトを消す
        {
            // Destroy takes effect at the end of the frame, so the rest of Start still runs.
            Destroy(gameObject);
        }

        //ビーム発射してないよ
        Bullet_Set.Shot_Beam_flag = false;
    }

    // Update is called once per frame
    void Update()
    {
        //ビーム発射の残り時間
        slider.value = RayShotTime;

        //ビーム発射フラグが立っていればビーム発射
        if (Bullet_Set.Shot_Beam_flag)
        {
            Shot();
        }
    }

    //レーザー発射
    private void Shot()
    {
        // Only Limited mode drains time; in any other mode nothing here lowers RayShotTime, so the
        // exhaustion branch below is not reached from this method.
        if(BulletBtn.BulletMode == "Limited") //Limitモードだったら
        {
            // Starting from 5, the beam lasts five seconds of firing, about 300 frames at 60 fps.
            RayShotTime -= Time.deltaTime; //ビームの残り時間を減らしていく
        }
        

        //コインだったらパーティクル発射
        if (TargetBtn.TargetName == "Coin")
        {
            Play_Particle.Particle_enabled = true;
        }


        //残り時間
        slider.value = RayShotTime;

        //メインカメラから見たマウス位置を貫くRayを生成
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        //Layerがレーザーと同じオブジェクトにあたり判定
        if (Physics.Raycast(ray, out RaycastHit hit, 10000f, layerMask))
        {
            //Rayが当たったオブジェクトがTargetタグだったら
            if (hit.collider.gameObject.tag == "Target")
            {
                // The names carry the "(Clone)" suffix Unity gives instantiated objects; only
                // these balloon clones receive HitRay.
                if (hit.collider.name == "TargetBalloon(Clone)" 
                || hit.collider.name == "L_TargetBalloon(Clone)" 
                || hit.collider.name == "M_TargetBalloon(Clone)" 
                || hit.collider.name == "S_TargetBalloon(Clone)" 
                || hit.collider.name == "SS_TargetBalloon(Clone)") //オブジェクト名がBalloonのクローンだったら
                {
                    Debug.Log("Hit!!"); //Hit!!書いて

                    hit.collider.gameObject.GetComponent<TargetBalloon>().HitRay(); //ゲームオブジェクトをRayでなぞったよメソッド

                }
            }
        
            //Rayが当たったオブジェクトがBombタグだったら
            if (hit.collider.tag == "Bomb")
            {
                Bomb_Explosion.Explosion = true; //爆発したよフラグ
                // The hit collider's name is recorded for Bomb_Explosion, which also receives the
                // camera to shake.
                Bomb_Explosion.Hit_Bomb_Name = hit.collider.name ;//当たった爆弾の名前 SS_Bomb(Clone)とか取ってくる
                Bomb_Explosion.Shake(main_Camera);　 //カメラを取ってきてShakeメソッドを実行したよ

            }


            //Rayが当たったオブジェクトが新規の場合にのみ爆発エフェクトを出す
            if (hit.collider.tag == "Target" && hit.collider.gameObject != oldObject)
            {
                // Sweeping across one target spawns a single effect; re-entering it after another
                // target spawns one again.
                Instantiate(Explosion_Effect, hit.point, Quaternion.identity); //エフェクトを召喚する
                oldObject = hit.collider.gameObject; //新しいオブジェクト
            }


        }

        //残り時間が0以下になったらビーム終了
        if (RayShotTime <= 0)
        {
            //Beamを発射しなくする
            Bullet_Set.Shot_Beam_flag = false;
            //ビームが撃てないのもリロードと判定する
            Game_Manager.Reloading = false; //追加 リロードのエフェクトを出さない用 
            //リロードのため残弾は0になる
            Bullet_Set.bullet_num = 0;
            // Zero bullets with Reloading cleared is the condition under which Reload shows its
            // button; RayShotTime is then refilled so the next beam starts at 5.
            Bullet_Set.need_reload = true;
            //パーティクルのフラグ
            Play_Particle.Particle_enabled = false;
            //ビームの残り時間が0になるので5に戻す
            RayShotTime = 5;

            
        }

    }
}
