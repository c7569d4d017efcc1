/*
 * Builds the grid of targets for a stage when the scene starts, and hands the stage's target count
 * and time limit to Game_Manager. Start measures the screen's aspect ratio and the template
 * rotation, and forces Mode 2 in the title scene. It then picks a prefab pair from
 * TargetBtn.TargetName and passes it to Create. Create chooses the grid by Mode_Drop_Down.Mode and
 * ratio, spawning the small obj1 in Mode 0 and the enlarged obj2 in Modes 1 and 2. Bomb_SE and
 * Reset_Timer are separate entry points for sound and the interval timer.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;    //TextMeshProはこれが無いと使えません
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class Create_Target : MonoBehaviour
{
    public GameObject Target;
    public GameObject Target2;
    public GameObject original;
    public GameObject Bomb;
    public GameObject Back_Right;
    public GameObject BalloonTarget;
    public GameObject S_BalloonTarget;

    private float width;
    private float height;
    private float ratio;
    private float timer;
    private int rand;
    private int max_rand;

    public static Vector3 create_Bomb_Pos;
    private bool create_Bomb;

    public AudioClip SE;
    public AudioClip Explosion_SE;

    private Quaternion quat;
    private GameObject Bomb_Object;
    private GameObject Bomb_Particle;

    private int create_Num;
    private string scene_Name;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("呼ばれた");

        width = Screen.width;
        height = Screen.height;
        // Width over height: a 16:9 screen gives about 1.78 and gets the wide grids, while 4:3
        // gives about 1.33 and gets the narrower ones.
        ratio = width / height;

        // Every spawned target copies this rotation, so original must be assigned before Start
        // runs.
        quat = original.GetComponent<Transform>().rotation;

        timer = -5.0f;
        create_Bomb = false;

        create_Num = 0;

        scene_Name = SceneManager.GetActiveScene().name;
        if (scene_Name == "TitleScene")
        {
            // On the title screen the mode is forced to 2, so Create lays out the large-target
            // grid there whatever mode was chosen before.
            Mode_Drop_Down.Mode = 2;
        }

        //画面の16:9に合わせるため行数を合わせる

        if(TargetBtn.TargetName == "Coin")
        {
            // Coin passes Target as the small-grid prefab and Target2 as the large one. A
            // TargetName other than Coin or Balloon spawns nothing.
            Create(Target, Target2);
        }
        else if(TargetBtn.TargetName == "Balloon")
        {
            Create(S_BalloonTarget, BalloonTarget);
        }
    }
    private void Create(GameObject obj1, GameObject obj2)
    {
        // Modes other than 0, 1 and 2 spawn nothing and leave Counter and Count_Timer unchanged.
        // Mode 0 uses the Stage_5 time limit, the others Stage_1.
        if(Mode_Drop_Down.Mode == 0)
        {
            if (ratio >= 1.7f)
            {
                // Counter matches the number of targets the loop creates: 60 columns by 33 rows is
                // 1980.
                Game_Manager.Counter = 1980;
                Game_Manager.Count_Timer = DontDestroyObject.Stage_5_Time;

                for (int i = 0; i <= 1979; i++)
                {
                    GameObject instantiate;
                    // i % 60 is the column and i / 60 the row, so i = 61 lands at x = -16.305, y =
                    // 8.4225. Columns run from -16.875 to 16.755, roughly centred on zero.
                    instantiate = Instantiate(obj1, new Vector3((i % 60) * 0.57f - 16.875f, (-(i / 60) * 0.485f) + 8.9075f, 8), quat);

                    if(TargetBtn.TargetName == "Balloon")
                    {
                        // Assumes the balloon prefab carries a SphereCollider, whose radius is set
                        // to 0.25 for every balloon.
                        instantiate.GetComponent<SphereCollider>().radius = 0.25f;
                    }
                }
            }
            else if (ratio < 1.7f)
            {
                // 47 columns by 33 rows gives 1551, with x running from -13.11 to 13.11.
                Game_Manager.Counter = 1551;
                Game_Manager.Count_Timer = DontDestroyObject.Stage_5_Time;

                for (int i = 0; i < 1551; i++)
                {
                    GameObject instantiate;
                    instantiate = Instantiate(obj1, new Vector3((i % 47) * 0.57f - 13.11f, (-(i / 47) * 0.485f) + 8.9075f, 8), quat);

                    if (TargetBtn.TargetName == "Balloon")
                    {
                        instantiate.GetComponent<SphereCollider>().radius = 0.25f;
                    }
                }
            }
        }
        else if(Mode_Drop_Down.Mode == 1 || Mode_Drop_Down.Mode == 2)
        {
            // A ratio of exactly 1.7 takes this branch, because the else-if below is reached only
            // when this test fails.
            if(ratio >= 1.7f)
            {
                Game_Manager.Counter = 91;
                Game_Manager.Count_Timer = DontDestroyObject.Stage_1_Time;

                for (int i = 0; i < 91; i++)
                {
                    GameObject instantiate;
                    // 13 columns by 7 rows gives 91. x spans -14.4 to 14.4 in steps of 2.4, and
                    // the last row sits at y = 8.32 - 6 * 2.31 = -5.54.
                    instantiate = Instantiate(obj2, new Vector3((i % 13) * 2.4f - 14.4f, (-(i / 13) * 2.31f) + 8.32f, 6), quat);

                    // The collider scales with the transform, so the 0.25 radius set below is
                    // measured in this enlarged local space.
                    instantiate.transform.localScale = instantiate.transform.localScale * 1.5f;

                    if (TargetBtn.TargetName == "Balloon")
                    {
                        instantiate.GetComponent<SphereCollider>().radius = 0.25f;
                    }
                }
            }
            else if (ratio <= 1.7f)
            {
                Game_Manager.Counter = 165;
                Game_Manager.Count_Timer = DontDestroyObject.Stage_1_Time;

                for (int i = 0; i <= 164; i++)
                {
                    GameObject instantiate;
                    // 15 columns by 11 rows gives 165, spanning x = -11.2 to 11.2 and y = 8.32
                    // down to -6.78.
                    instantiate = Instantiate(obj2, new Vector3((i % 15) * 1.6f - 11.2f, (-(i / 15) * 1.51f) + 8.32f, 6), quat);

                    instantiate.transform.localScale = instantiate.transform.localScale * 1.5f;

                    if (TargetBtn.TargetName == "Balloon")
                    {
                        instantiate.GetComponent<SphereCollider>().radius = 0.25f;
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    

    public void Bomb_SE()
    {
        GetComponent<AudioSource>().PlayOneShot(Explosion_SE);
    }
    public void Reset_Timer()
    {
        // Restarts the count from zero (Start begins it at -5) and clears Game_Manager.Interval.
        timer = 0;
        Game_Manager.Interval = false;
    }
}
