/*
 * Makes a bomb explode when the static Explosion flag is set and Hit_Bomb_Name matches its own
 * name. It spawns an effect that is removed after one second and has Create_Target play the bomb
 * sound. It then destroys Target-tagged colliders within 5 units, counting each on Game_Manager,
 * and removes itself and its particle. Shake is a separate static helper that jiggles any object
 * through iTween.
 */
using UnityEngine;

public class Bomb_Explosion : MonoBehaviour
{
    public GameObject Explosion_Effect;
    public static bool Explosion;
    private float radius;
    GameObject Game_manager;
    GameObject Particle;
    public static string Hit_Bomb_Name;
    string this_Name;

    void Start()
    {
        Explosion = false;
        radius = 5.0f;
        Game_manager = GameObject.Find("Game_manager");
        this_Name = gameObject.name;
        // The particle is looked up by hierarchy path under this object's name, so it must be a
        // direct child with that exact clone name.
        Particle = GameObject.Find(this_Name + "/Back_Right_Particle(Clone)");
    }

    void Update()
    {
        // Explosion is cleared in the same frame, so if two bombs share the recorded name, only
        // the first to update explodes.
        if(Explosion && this_Name == Hit_Bomb_Name)
        {
            Destroy(Instantiate(Explosion_Effect, this.transform.position, Quaternion.identity), 1);
            Game_manager.GetComponent<Create_Target>().Bomb_SE();
            Bomb();
            Destroy(gameObject);
            Destroy(Particle.gameObject);
            Explosion = false;
        }
    }

    void Bomb()
    {
        // 爆弾の爆発範囲にあるコライダーをすべて取得する
        Collider[] hitObjects = Physics.OverlapSphere(transform.position, radius);

        // 取得したコライダーのUpdate()で処理することは一通り処理する
        foreach (var hitObject in hitObjects)
        {
            if (hitObject.tag == "Target")
            {
                Game_Manager.Drop_Counter++;
                Game_Manager.All_Drop_Counter++;

                Destroy(hitObject.gameObject);
            }
            else if (hitObject.tag == "Wall")
            {
                Debug.Log("Not Target.");
            }
        }
    }

    public static void Shake(GameObject gameObject)
    {
        // Shakes by 0.1 on x and y for one second.
        iTween.ShakePosition(gameObject, iTween.Hash(     //ゆらゆらと動く。 
            "x", 0.1f,
            "y", 0.1f,
            "time", 1.0f                  //揺れる時間 
        ));
    }
}
