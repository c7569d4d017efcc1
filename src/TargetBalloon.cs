/*
 * Runs a balloon target. It gets a random color and a slight spin, then bobs around its starting
 * position. A particle from a "Bullet"-tagged object triggers HitRay. HitRay spawns an explosion
 * scaled like the balloon, raises the shared counters in SE_Controller and Game_Manager, logs the
 * position and then destroys the balloon.
 */
using UnityEngine;

public class TargetBalloon : MonoBehaviour
{
    public GameObject ExplosionEffect;              //爆発エフェクト

    Transform thisTransform;                        //Transformの取得
    Vector3 thisPos;                                //Transform.positionの取得
    Vector3 thisScale;
    Material thisMaterial;                          //Material
    Rigidbody rb;                                   //Rigidbody

    float randX, randY, randZ;                      //float型の乱数生成

    float amplitudeX, amplitudeY;                   //振幅
    float posX, posY;                               //座標
    float time;                                     //時間
    Color thisColor;                                //色

    bool hit;                                       //弾を撃ち抜いたらｔｒｕｅ,二重に破壊されないように

    float color_R, color_G, color_B;                //色の代入


    // Use this for initialization
    void Start()
    {
        //Rigidbody取得
        rb = GetComponent<Rigidbody>();

        //ランダム生成数の代入
        randX = Random.Range(0.0f, 1.0f);          //0.0ｆ～1.0fの間でランダムな値をrandXに代入
        randY = Random.Range(0.0f, 1.0f);          //0.0ｆ～1.0fの間でランダムな値をrandYに代入
        randZ = Random.Range(0.0f, 1.0f);          //0.0ｆ～1.0fの間でランダムな値をrandZに代入

        color_R = randX;
        color_G = randY;
        color_B = randZ;

        // The same three random values drive both the color and the angular velocity, so color and
        // spin are linked.
        thisColor = new Color(color_R, color_G, color_B);

        //オブジェクトへの色の代入
        thisMaterial = this.GetComponent<Renderer>().material;
        // Renderer.material gives this balloon its own material instance, so the color change
        // affects no other balloon.
        thisMaterial.color = thisColor;

        //スタート地点での座標を取得
        thisTransform = GetComponent<Transform>();      //自身のTransformを参照して変数thisTransformに代入
        // The start position is captured once. Update sets the position from this value every
        // frame, overriding any other movement.
        thisPos = thisTransform.position;               //変数thisTransformのポジション

        //角度のオブジェクトへの反映
        thisTransform.eulerAngles = new Vector3(-90, 0, -90);

        //回転速度オブジェクトへの反映
        rb.angularVelocity = new Vector3(randX * 0.1f, randY * 0.1f, randZ * 0.1f);

        // A negative X amplitude mirrors the sideways sway. The Y amplitude is never negative.
        amplitudeX = Random.Range(-0.1f, 0.1f);
        amplitudeY = Random.Range(0.0f, 0.1f);


        thisScale = GetComponent<Transform>().localScale;           //最終破壊でparticleの大きさを調整するため

        hit = false;
    }


    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        //座標の計算(もともとあった座標に振幅分を足す)
        posX = Mathf.Sin((2.0f * Mathf.PI) * (time / 10.0f)) * amplitudeX;
        // X sways with a 10 s period and Y with a 5 s period. At time 1.25 s, posY equals
        // amplitudeY, its peak, while posX is sin(π/4) times amplitudeX.
        posY = Mathf.Sin((2.0f * Mathf.PI) * (time / 5.0f)) * amplitudeY;

        //座標の反映
        thisTransform.position = new Vector3(thisPos.x + posX, thisPos.y + posY, thisPos.z);
    }

    public void HitRay()
    {
        // ExplosionEffect must be assigned, and the effect takes the balloon's starting scale.
        var ef = Instantiate(ExplosionEffect, transform.position, Quaternion.identity);
        ef.transform.localScale = thisScale;

        // Raising Hit_counter is what makes SE_Controller play its sound on the next frame.
        SE_Controller.Hit_counter++;
        Game_Manager.Drop_Counter++;
        Game_Manager.All_Drop_Counter++;
        Game_Manager.N_Of_Destroy_object++;
        // Bomb_pos acts as a five-slot ring: the counter wraps from 4 back to 0, overwriting the
        // oldest position.
        Game_Manager.Bomb_pos[Game_Manager.Bomb_pos_Counter] = transform.position;
        Game_Manager.Bomb_pos_Counter++;
        if (Game_Manager.Bomb_pos_Counter == 5) Game_Manager.Bomb_pos_Counter = 0;
        Destroy(this.gameObject);
    }

    void OnParticleCollision(GameObject other)
    {
        // Destroy is deferred to the end of the frame, so the hit flag stops several particles in
        // one frame from calling HitRay twice. Calling HitRay directly skips this guard.
        if (other.gameObject.tag == "Bullet" && hit == false)
        {
            hit = true;
            HitRay();
        }
    }
}
