/*
 * Advances play to the next stage's target grid. A stage change is triggered by holding the
 * pointer over this panel for one second, by pressing N, or by calling Rst_Btn. Each trigger
 * resets shared static state in Game_Manager, Bullet_Set, RayShot and Count_Down, and hides this
 * panel. It then passes the coin or balloon prefab set, chosen by TargetBtn.TargetName, to
 * Panel_Cleate_Number. That method increments the static count, so successive calls build four
 * ever denser grids with tighter spacing, fitted to the aspect ratio measured in Awake, and set
 * that stage's target counter, timer and timer label. Start must run before any trigger, since it
 * zeroes count and looks up the timer text and the Game_manager object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Next_Panels : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// True while the pointer is over this panel; the pointer handlers set it and it drives the
    /// dwell timer in Update.
    /// </summary>
    private bool on_point_enter = false;
    /// <summary>
    /// Becomes 1 once the select sound plays for the current trigger and is set back to 0 at the
    /// end of that same block, so each dwell trigger plays the sound once.
    /// </summary>
    private int se_Play = 0;

    /// <summary>
    /// Seconds of continuous hover; shown on the slider and reset to 0 on exit or after a trigger.
    /// </summary>
    private float time = 0;
    public Slider slider;
    public AudioSource Select_Se;

    /// <summary>
    /// Static stage index shared by every instance; Start zeroes it and each Panel_Cleate_Number
    /// call increments it before choosing a layout, so the first call builds layout 1.
    /// </summary>
    public static int count = 0;

    /// <summary>
    /// Coin prefabs handed to Panel_Cleate_Number in the order L, M, S, SS, which it uses for
    /// layouts 1, 2, 3 and 4 respectively.
    /// </summary>
    public GameObject SS_Panel;
    public GameObject S_Panel;
    public GameObject M_Panel;
    public GameObject L_Panel;

    public GameObject Origin_Panel;

    /// <summary>
    /// Used instead of the panel prefabs when TargetBtn.TargetName is "Balloon"; their clones get a
    /// 0.25 SphereCollider radius.
    /// </summary>
    public GameObject SS_Balloon;
    public GameObject S_Balloon;
    public GameObject M_Balloon;
    public GameObject L_Balloon;

    /// <summary>
    /// Rotation of Origin_Panel captured in Start and given to every spawned clone, so each grid
    /// shares that orientation.
    /// </summary>
    Quaternion quat;

    /// <summary>
    /// Text component of Canvas/Timer, rewritten with the stage time or the infinity sign after
    /// each grid is built.
    /// </summary>
    private Text Gameobject_timer_txt;
    private GameObject timer_txt;
    public GameObject Finish_txt;

    public GameObject Debug_txt;

    /// <summary>
    /// Scene object found by name in Start; its Game_Manager, Create_Target and Image_Load
    /// components are reset on each new stage.
    /// </summary>
    GameObject Game_manager;


    private float ratio; //アスペクト比

    /// <summary>
    /// Computed once, so the layout choice follows the resolution at load; e.g. 1920x1080 gives
    /// about 1.78 and picks the wide grids, 1920x1200 gives 1.6 and picks the narrower ones.
    /// </summary>
    void Awake()
    {
        //アスペクト比計算
        ratio = (float)Screen.width / Screen.height;

    }

    // Start is called before the first frame update
    void Start()
    {

        on_point_enter = false;
        time = 0;
        se_Play = 0;

        // Zeroing the shared index here makes a freshly loaded scene start again from layout 1.
        count = 0;

        //originの向き確認用
        quat = Origin_Panel.GetComponent<Transform>().rotation;

        //Timerテキストオブジェクトを見つけてTextコンポーネントを取得
        timer_txt = GameObject.Find("Canvas/Timer");
        // GameObject.Find only returns active objects, so Canvas/Timer must be active when Start
        // runs.
        Gameobject_timer_txt = timer_txt.GetComponent<Text>();

        Game_manager = GameObject.Find("Game_manager");
    }

    // Update is called once per frame
    void Update()
    {
        // The slider shows the dwell time from before this frame's increment.
        slider.value = time;

        if (on_point_enter)
        {
            time += Time.deltaTime;
        }
        else if (!on_point_enter)
        {
            // Leaving the panel drops the dwell to 0, so the full second must be one uninterrupted
            // hover.
            time = 0;
        }

        // One second of dwell advances the stage; at 60 fps that is about 60 hovered frames.
        if (time >= 1)
        {
            Game_Manager.Nextexit_Flag = true;

            if (se_Play == 0)
            {
                Select_Se.GetComponent<AudioSource>().Play();


                se_Play = 1;
            }

            // Shared gameplay values are restored before the grid is built: 160 bullets, beam and
            // ray times back to 5, beam off, Finish cleared.
            Count_Down.Set_Active = true; //追加　1112
            Bullet_Set.bullet_num = 160;
            Bullet_Set.Shot_Beam_time = 5;
            Bullet_Set.Shot_Beam = false;
            RayShot.RayShotTime = 5;

            Game_Manager.Finish = false;

            //CoinとBalloonでコピーするパネルを変更する
            if (TargetBtn.TargetName == "Coin")
            {
                Panel_Cleate_Number(L_Panel, M_Panel, S_Panel, SS_Panel);
            }
            else if (TargetBtn.TargetName == "Balloon")
            {
                Panel_Cleate_Number(L_Balloon, M_Balloon, S_Balloon, SS_Balloon);
            }

            // Deactivating this object stops its Update, so no further triggers occur until
            // something re-enables it; the statements below still run in this call and leave a
            // fresh dwell state for that moment.
            gameObject.SetActive(false);
            Finish_txt.GetComponent<Text>().text = ""; //終了メッセージを消す
            time = 0;
            on_point_enter = false;
            Game_Manager.Shot_Down_txt_Flag = true;

            // Re-arming here lets the next trigger play the sound again.
            se_Play = 0;
        }


        // Keyboard path with the same resets as the dwell path, except the sound plays
        // unconditionally and se_Play is untouched.
        if (Input.GetKeyDown(KeyCode.N))
        {
            Game_Manager.Nextexit_Flag = true;

            Select_Se.GetComponent<AudioSource>().Play();

            Count_Down.Set_Active = true;
            Bullet_Set.bullet_num = 160;
            Bullet_Set.Shot_Beam_time = 5;
            RayShot.RayShotTime = 5;
            Bullet_Set.Shot_Beam = false;
            Game_Manager.Finish = false;

            //CoinとBalloonでコピーするパネルを変更する
            if (TargetBtn.TargetName == "Coin")
            {
                Panel_Cleate_Number(L_Panel, M_Panel, S_Panel, SS_Panel);
            }
            else if (TargetBtn.TargetName == "Balloon")
            {
                Panel_Cleate_Number(L_Balloon, M_Balloon, S_Balloon, SS_Balloon);
            }

            gameObject.SetActive(false);
            Finish_txt.GetComponent<Text>().text = ""; //終了メッセージを消す
            time = 0;
            on_point_enter = false;
            Game_Manager.Shot_Down_txt_Flag = true;
        }
    }

    /// <summary>
    /// Called by the EventSystem when the pointer enters this UI element.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        on_point_enter = true;
    }

    /// <summary>
    /// Called by the EventSystem when the pointer leaves, which resets the dwell on the next
    /// Update.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        on_point_enter = false;
    }

    /// <summary>
    /// Public entry performing the same stage advance as the dwell and N key paths, with the select
    /// sound played last.
    /// </summary>
    public void Rst_Btn()
    {
        Game_Manager.Nextexit_Flag = true;

        Count_Down.Set_Active = true;
        Bullet_Set.bullet_num = 160;
        Bullet_Set.Shot_Beam_time = 5;
        RayShot.RayShotTime = 5;
        Bullet_Set.Shot_Beam = false;
        Game_Manager.Finish = false;

        //CoinとBalloonでコピーするパネルを変更する
        if (TargetBtn.TargetName == "Coin")
        {
            Panel_Cleate_Number(L_Panel, M_Panel, S_Panel, SS_Panel);
        }
        else if (TargetBtn.TargetName == "Balloon")
        {
            Panel_Cleate_Number(L_Balloon, M_Balloon, S_Balloon, SS_Balloon);
        }

        gameObject.SetActive(false);
        Finish_txt.GetComponent<Text>().text = ""; //終了メッセージを消す
        time = 0;
        on_point_enter = false;
        Game_Manager.Shot_Down_txt_Flag = true;

        Select_Se.GetComponent<AudioSource>().Play();
    }


    /// <summary>
    /// Increments count, runs resets common to every stage, then builds the grid for that count.
    /// Each case sets Counter to the number of clones, which is columns times rows, loads that
    /// stage's time, and resets ammo and flags. It writes the timer label and resets the
    /// Create_Target timer and Image_Load image.
    /// </summary>
    private void Panel_Cleate_Number(GameObject L_Obj, GameObject M_Obj, GameObject S_Obj, GameObject SS_Obj)
    {
        // Successive calls give 1 to 4; from 5 on no case matches, so only the resets before the
        // switch run and nothing is spawned.
        count++;

        Game_manager.GetComponent<Game_Manager>().Reset_Timer();


        Animation_controller.Animation_flag_end = true; //追加　次のステージに移った時のリロードのエフェクト修正

        Move_Position.Move_flag = true;

        Animation_controller.Next_Stage = true;

        // Resets the first active GazeView found in the scene before the new stage starts.
        FindObjectOfType<GazeView>().ResetMethod();
        Debug.Log("HeatMap_Reset");

        switch (count)
        {

            case 1:


                //アスペクト比によってパネルの配置を変更
                if (ratio >= 1.7f) //16:9
                {
                    // 19 columns by 11 rows, 209 clones.
                    Game_Manager.Counter = 19 * 11;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_2_Time;
                    //Panel_19_11
                    for (int i = 0; i <= 19 * 11 - 1; i++)
                    {
                        // Cell i sits at column i % 19 and row i / 19 (integer division), 1.6
                        // apart across and 1.51 down. E.g. i = 20 gives column 1, row 1, so x =
                        // 1.6 - 14.4 = -12.8 and y = 8.32 - 1.51 = 6.81; columns 0 to 18 span x
                        // from -14.4 to 14.4.
                        GameObject Obj = Instantiate(L_Obj, new Vector3(i % 19 * 1.6f - 14.4f, i / 19 * -1.51f + 8.32f, 6), quat);

                        // Balloon prefabs must carry a SphereCollider for this radius change.
                        if(TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                else if (ratio <= 1.7f) //16：10
                {
                    // 15 columns by 11 rows, 165 clones.
                    Game_Manager.Counter = 15 * 11;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_2_Time;
                    //Panel_15_11
                    for (int i = 0; i <= 15 * 11 - 1; i++)
                    {
                        // i = 16 gives column 1, row 1, so x = 1.6 - 11.2 = -9.6 and y = 6.81;
                        // columns 0 to 14 span x from -11.2 to 11.2.
                        GameObject Obj = Instantiate(L_Obj, new Vector3(i % 15 * 1.6f - 11.2f, i / 15 * -1.51f + 8.32f, 6), quat);

                        if (TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                // Per-stage counters reset after the grid exists: drops zeroed, 160 bullets with a
                // reload requested, clear flag off.
                Game_Manager.Drop_Counter = 0;
                Bullet_Set.bullet_num = 160;
                Bullet_Set.need_reload = true; //1108
                Game_Manager.Clear_flag = false;


                // 0 shows Count_Timer with one decimal, e.g. 30 becomes "30.0s"; 1 shows the
                // infinity sign and sets Game_Manager.Infinity; any other value leaves the label
                // as it was.
                if (DontDestroyObject.Infinity_Num_2 == 0)
                {
                    Gameobject_timer_txt.text = Game_Manager.Count_Timer.ToString("f1") + "s";
                }
                else if (DontDestroyObject.Infinity_Num_2 == 1)
                {
                    Gameobject_timer_txt.text = "∞";
                    Game_Manager.Infinity = true; //Rst追加
                }

                Game_Manager.Next_Game_Flag = false;


                on_point_enter = false;
                Game_Manager.Shot_Down_txt_Flag = true;

                // Create_Target and Image_Load on the Game_manager object must exist, or these
                // calls have no component to act on.
                Game_manager.GetComponent<Create_Target>().Reset_Timer();

                Game_manager.GetComponent<Image_Load>().Image_Change(); //追加　1012

                break;

            case 2:

                //アスペクト比によってパネルの配置を変更
                if (ratio >= 1.7f) //16:9
                {
                    // 29 columns by 15 rows, 435 clones, placed one unit deeper at z = 8.
                    Game_Manager.Counter = 29 * 15;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_3_Time;
                    //		Panel_29_15
                    for (int i = 0; i < 29 * 15; i++)
                    {
                        // 1.2 across and 1.15 down; i = 30 gives column 1, row 1, so x = 1.2 -
                        // 16.88 = -15.68 and y = 9.17 - 1.15 = 8.02.
                        GameObject Obj = Instantiate(M_Obj, new Vector3(i % 29 * 1.2f - 16.88f, i / 29 * -1.15f + 9.17f, 8), quat);

                        if (TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                else if (ratio < 1.7f) //16:10
                {
                    // 21 columns by 15 rows, 315 clones.
                    Game_Manager.Counter = 21 * 15;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_3_Time;
                    //Panel_21_15
                    for (int i = 0; i < 21 * 15; i++)
                    {
                        // i = 22 gives column 1, row 1, so x = 1.2 - 11.9 = -10.7 and y = 8.02.
                        GameObject Obj = Instantiate(M_Obj, new Vector3(i % 21 * 1.2f - 11.9f, i / 21 * -1.15f + 9.17f, 8), quat);

                        if (TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                Game_Manager.Drop_Counter = 0;
                Bullet_Set.bullet_num = 160;
                Bullet_Set.need_reload = true; //1108
                Game_Manager.Clear_flag = false;

                // Same label rule as the first layout, driven by Infinity_Num_3.
                if (DontDestroyObject.Infinity_Num_3 == 0)
                {
                    Gameobject_timer_txt.text = Game_Manager.Count_Timer.ToString("f1") + "s";
                }
                else if (DontDestroyObject.Infinity_Num_3 == 1)
                {
                    Gameobject_timer_txt.text = "∞";
                    Game_Manager.Infinity = true; //Rst追加
                }

                Game_Manager.Next_Game_Flag = false;


                on_point_enter = false;
                Game_Manager.Shot_Down_txt_Flag = true;

                Game_manager.GetComponent<Create_Target>().Reset_Timer();

                Game_manager.GetComponent<Image_Load>().Image_Change(); //追加　1012

                break;

            case 3:

                //アスペクト比によってパネルの配置を変更
                if (ratio >= 1.7f) //16:9
                {
                    // 34 columns by 17 rows, 578 clones at unit spacing.
                    Game_Manager.Counter = 34 * 17;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_4_Time;
                    //Panel_34_17
                    for (int i = 0; i < 34 * 17; i++)
                    {
                        // i % 34 * 1 and i / 34 * -1 are integer arithmetic, converted to float
                        // when the offset is added. E.g. i = 35 gives x = 1 - 16.49 = -15.49 and y
                        // = -1 + 9.32 = 8.32.
                        GameObject Obj = Instantiate(S_Obj, new Vector3(i % 34 * 1 - 16.49f, i / 34 * -1 + 9.32f, 8), quat);

                        if (TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                else if (ratio < 1.7f) //16:10
                {
                    // 27 columns by 17 rows, 459 clones.
                    Game_Manager.Counter = 27 * 17;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_4_Time;
                    //Panel_27_17
                    for (int i = 0; i < 27 * 17; i++)
                    {
                        // i = 28 gives x = 1 - 13 = -12 and y = 8.32.
                        GameObject Obj = Instantiate(S_Obj, new Vector3(i % 27 * 1 - 13f, i / 27 * -1 + 9.32f, 8), quat);

                        if (TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                Game_Manager.Drop_Counter = 0;
                Bullet_Set.bullet_num = 160;
                Bullet_Set.need_reload = true; //1108
                Game_Manager.Clear_flag = false;

                // Same label rule, driven by Infinity_Num_4.
                if (DontDestroyObject.Infinity_Num_4 == 0)
                {
                    Gameobject_timer_txt.text = Game_Manager.Count_Timer.ToString("f1") + "s";
                }
                else if (DontDestroyObject.Infinity_Num_4 == 1)
                {
                    Gameobject_timer_txt.text = "∞";
                    Game_Manager.Infinity = true; //Rst追加
                }

                Game_Manager.Next_Game_Flag = false;


                on_point_enter = false;
                Game_Manager.Shot_Down_txt_Flag = true;

                Game_manager.GetComponent<Create_Target>().Reset_Timer();

                Game_manager.GetComponent<Image_Load>().Image_Change(); //追加　1012

                break;

            case 4:

                //アスペクト比によってパネルの配置を変更
                if (ratio >= 1.7f) //16:9
                {
                    // 60 columns by 33 rows, 1980 clones, all instantiated within this single
                    // frame.
                    Game_Manager.Counter = 60 * 33;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_5_Time;
                    //Panel_60_33
                    for (int i = 0; i < 60 * 33; i++)
                    {
                        // 0.57 across and 0.485 down; i = 61 gives x = 0.57 - 16.875 = -16.305 and
                        // y = 8.9075 - 0.485 = 8.4225; column 59 lands at x = 16.755.
                        GameObject Obj = Instantiate(SS_Obj, new Vector3(i % 60 * 0.57f - 16.875f, i / 60 * -0.485f + 8.9075f, 8), quat);

                        if (TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                else if (ratio < 1.7f) //16:10
                {
                    // 47 columns by 33 rows, 1551 clones.
                    Game_Manager.Counter = 47 * 33;
                    Game_Manager.Count_Timer = DontDestroyObject.Stage_5_Time;
                    //Panel_47_33
                    for (int i = 0; i < 47 * 33; i++)
                    {
                        // i = 48 gives x = 0.57 - 13.11 = -12.54 and y = 8.4225.
                        GameObject Obj = Instantiate(SS_Obj, new Vector3(i % 47 * 0.57f - 13.11f, i / 47 * -0.485f + 8.9075f, 8), quat);

                        if (TargetBtn.TargetName == "Balloon")
                        {
                            //Balloonのあたり判定を大きくする
                            Obj.GetComponent<SphereCollider>().radius = 0.25f;
                        }
                    }
                }
                Game_Manager.Drop_Counter = 0;
                Bullet_Set.bullet_num = 160;
                Bullet_Set.need_reload = true; //1108
                Game_Manager.Clear_flag = false;


                // Same label rule, driven by Infinity_Num_5.
                if (DontDestroyObject.Infinity_Num_5 == 0)
                {
                    Gameobject_timer_txt.text = Game_Manager.Count_Timer.ToString("f1") + "s";
                }
                else if (DontDestroyObject.Infinity_Num_5 == 1)
                {
                    Gameobject_timer_txt.text = "∞";
                    Game_Manager.Infinity = true; //Rst追加
                }

                Game_Manager.Next_Game_Flag = false;


                on_point_enter = false;
                Game_Manager.Shot_Down_txt_Flag = true;

                Game_manager.GetComponent<Create_Target>().Reset_Timer();

                Game_manager.GetComponent<Image_Load>().Image_Change(); //追加　1012

                break;

        }
    }


}
