/*
 * Controls one target. It takes its color from DontDestroyObject and repaints whenever the shared
 * static color values change. Bullet particles knock it away from the gun and turn on gravity.
 * Once it moves more than 0.1 units vertically from its start, it counts itself as dropped: it
 * updates Game_Manager's counters and records its start position in a five-slot ring in Bomb_pos.
 * Reaching the Floor destroys it and adds its start position to Bomb_Pos.
 */
using System.Collections;
using UnityEngine;

public class Coll_Bullet_to_Target : MonoBehaviour
{
    bool coll_bullet;
    bool judge_pos;
    bool hit_floor;
    Vector3 origin_pos;
    Vector3 my_pos;
    public static bool Bomb_Explode;
    public static bool Color_Change_Enabled;
    Rigidbody rb;
    Vector3 targetDir;
    MeshRenderer renderer;
    public Transform Razergun_transform;
    float power_X;
    float power_Y;
    float power_Z;
    public static float color_R;
    public static float color_G;
    public static float color_B;
    float old_color_R;
    float old_color_G;
    float old_color_B;
    Renderer material_Renderer;
    GameObject Game_manager;
    Game_Manager game_manager;
    public GameObject Filter;

    void Start()
    {
        Color_Change_Enabled = false;
        coll_bullet = false;
        judge_pos = true;
        hit_floor = false;

        origin_pos = GetComponent<Transform>().position;
        renderer = GetComponent<MeshRenderer>();

        Bomb_Explode = false;

        rb = GetComponent<Rigidbody>();
        targetDir = new Vector3();
        // The vector points from the target to the gun; the force below negates it, so the push
        // goes away from the gun.
        targetDir = Razergun_transform.position - transform.position;

        power_X = targetDir.x;
        power_Y = targetDir.y;
        power_Z = targetDir.z;

        color_R = DontDestroyObject.Material_Color_R;
        color_G = DontDestroyObject.Material_Color_G;
        color_B = DontDestroyObject.Material_Color_B;


        material_Renderer = GetComponent<Renderer>();
        material_Renderer.material.color = new Color(color_R,color_G,color_B);

        old_color_R = material_Renderer.material.color.r;
        old_color_G = material_Renderer.material.color.g;
        old_color_B = material_Renderer.material.color.b;

    }

    void Update()
    {
        // The color fields are static, so setting color_R, color_G or color_B repaints every
        // target on its next Update.
        if (color_R != old_color_R || color_G != old_color_G || color_B != old_color_B)
        {
            material_Renderer.material.color = new Color(color_R, color_G, color_B);
            old_color_R = color_R;
            old_color_G = color_G;
            old_color_B = color_B;

        }      

        // Once the drop is counted, my_pos stops updating, so the displacement test below stays
        // true but judge_pos keeps it from counting twice.
        if (judge_pos)
        {
            my_pos = GetComponent<Transform>().position;
        }

        // The test counts movement in either direction; a start y of 2.0 and a current y of 1.85
        // gives 0.15, which counts.
        if (origin_pos.y - my_pos.y > 0.1f || origin_pos.y - my_pos.y < -0.1f)
        {
            if (judge_pos)
            {
                SE_Controller.Hit_counter++;
                Game_Manager.Drop_Counter++;
                Game_Manager.All_Drop_Counter++;
                Game_Manager.N_Of_Destroy_object++;
                Debug.Log(Game_Manager.Bomb_pos);
                Game_Manager.Bomb_pos[Game_Manager.Bomb_pos_Counter] = origin_pos;
                Game_Manager.Bomb_pos_Counter++;
                // The index wraps at 5, so slots 0 to 4 are reused, and Bomb_pos must hold at
                // least five entries.
                if (Game_Manager.Bomb_pos_Counter == 5)
                {
                    Game_Manager.Bomb_pos_Counter = 0;
                }

                judge_pos = false;
                // A bullet hitting the counted target later must not start the count again.
                coll_bullet = true;

            }

        }


        if (Bomb_Explode == true)
        {
            Debug.Log("Explosion.");
        }
    }

    void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.tag == ("Bullet"))
        {
            // VelocityChange adds velocity directly, ignoring mass. With the gun 10 units lower on
            // z (power_Z = -10), z velocity grows by 30, away from the gun.
            rb.AddForce(new Vector3(-power_X * 3.5f, -power_Y * 3.5f, -power_Z * 3.0f), ForceMode.VelocityChange);
            // The new tag stops the Target checks in Bomb_Explosion and AIM from matching this
            // object.
            gameObject.tag = "Targeted";
            
            Destroy(Filter);
            rb.useGravity = true;
        }
    }



    void OnCollisionEnter(Collision coll)
    {
        // Only the first Bullet collision enables gravity and re-arms judge_pos; coll_bullet
        // blocks repeats.
        if (coll.gameObject.tag == ("Bullet") && coll_bullet == false)
        {
            
            coll_bullet = true;
            rb.useGravity = true;
            judge_pos = true;
        }

        if (coll.gameObject.tag == "Back_Wall")
        {
            // Each Back_Wall contact cuts the speed to a tenth.
            rb.velocity = rb.velocity * 0.1f;
        }

        // hit_floor keeps the floor handling to a single run if several floor contacts arrive
        // before destruction.
        if (coll.gameObject.tag == "Floor" && hit_floor == false){

            renderer.enabled = false;
            Destroy(gameObject);
            Game_Manager.Bomb_Pos.Add(origin_pos);
            hit_floor = true;
        }

    }
    
    private IEnumerator Delay_Kinematic()
    {
        yield return new WaitForSeconds(0.2f);

        this.GetComponent<Rigidbody>().isKinematic = (false);
    }
}
