using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;
using TMPro;

/// <summary>
/// The central script of the experiment and where the logic issued during the experiment process is managed.
/// </summary>
public class Game_Manager : MonoBehaviour {
  /// <summary>
  /// Experimental completion flag
  /// </summary>
  public static bool Finish = false;
  /// <summary>
  /// Target Replacement Flag
  /// </summary>
  public static bool Reloading = false;
  /// <summary>
  /// Fade out flag
  /// </summary>
  public static bool Fade_Out = false;
  /// <summary>
  /// Game expansion flag(currently unused)
  /// </summary>
  public static bool Next_Game_Flag = false;
  /// <summary>
  /// Quit and end of game
  /// </summary>
  private bool exit_endroll = false;

  //debug
  /// <summary>
  /// debug string
  /// </summary>
  private GameObject Debug_txt;
  /// <summary>
  /// Debug String
  /// </summary>
  private Text debug_txt = null;
  /// <summary>
  /// debug counter
  /// </summary>
  private int debug_count = 0;
  /// <summary>
  /// debug flag
  /// </summary>
  private bool debug_flag = false;

  /// <summary>
  /// Placed on the front of the Debug_txt
  /// </summary>
  private GameObject Debug_Back;

  //Referance
  /// <summary>
  /// UI when an experiment is completed
  /// </summary>
  public GameObject Finish_txt;
  public GameObject Title_btn;
  public GameObject Rst_btn;
  public GameObject Exit_btn;
  /// <summary>
  /// counter UI
  /// </summary>
  public GameObject Counts_txt;
  /// <summary>
  /// Time UI
  /// </summary>
  public GameObject Time_txt;

  /// <summary>
  /// Score UI
  /// </summary>
  private Text drop_count_txt;

  private GameObject Reload_Btn1, Reload_Btn2, Reload_Btn3, Reload_Btn4;
  private GameObject Fade_Canvas;
  private GameObject gage_Canvas1, gage_Canvas2, gage_Canvas3, gage_Canvas4;
  private GameObject timer_txt;
  private GameObject shot_down_txt;
  private GameObject Next_Btn;
  private GameObject Exit_Panel_Mode_Btn;
  private GameObject stage_Txt, score_Txt;
  private TextMeshProUGUI Stage_Text;
  private Text Score_Text;
  /// <summary>
  /// One of the counters for counting the number of rounds
  /// </summary>
  public static int Drop_Counter = 0;
  /// <summary>
  /// One of the counters for counting the number of rounds
  /// </summary>
  public static int All_Drop_Counter = 0;
  /// <summary>
  /// It carries the upper limit of "Drop_Counter"
  /// </summary>
  public static int Counter = 0;
  /// <summary>
  /// Check only one "Endroll"
  /// </summary>
  private int endroll_num = 0;
  /// <summary>
  /// It carries the number of targets successfully hitting(in the past)
  /// </summary>
  public static int N_Of_Destroy_object = 0;
  /// <summary>
  /// old high score
  /// </summary>
  public static int High_Score =0;
  /// <summary>
  /// nen new high score
  /// </summary>
  public static int highScore = 0;
  /// <summary>
  /// save high score unique key
  /// </summary>
  public static string key = "HIGH SCORE";
  /// <summary>
  /// Bomb positions
  /// </summary>
  public static List<Vector3> Bomb_Pos = new List<Vector3>();
  /// <summary>
  /// Fixed five-slot store written by Input_Bomb_Pos through pos_count; Bomb_Pos above is a
  /// separate list and is never filled by the code shown here.
  /// </summary>
  public static Vector3[] Bomb_pos = new Vector3[5];
  /// <summary>
  /// Prevent multiple defintions
  /// </summary>
  public static int Bomb_pos_Counter = 0;
  /// <summary>
  /// Experiment time setting time
  /// </summary>
  public static float Count_Timer;
  private float BGM_fade_timer;
  private Text Gameobject_timer_txt;
  /// <summary>
  /// Convert the timer text to red when fewer than 10 seconds remain
  /// </summary>
  private bool text_Color_Change = false;
  /// <summary>
  /// Counter to change the size of the number of shots when the number of experiments exceeds 100
  /// </summary>
  private int txt_size_flag = 0;
  /// <summary>
  /// Size of score character
  /// </summary>
  private Vector2 txt_size_M;
  /// <summary>
  /// Size of score character
  /// </summary>
  private Vector2 txt_size_S;

  //SE( Fire )
  /// <summary>
  /// ai touch sound
  /// </summary>
  public GameObject Shot_Sound;
  /// <summary>
  /// ai sound
  /// </summary>
  public GameObject Shot_Sound_Ai;
  /// <summary>
  /// noja sound
  /// </summary>
  public GameObject Shot_Sound_Noja;
  /// <summary>
  /// ren sound
  /// </summary>
  public GameObject Shot_Sound_Ren;
  /// <summary>
  /// background music
  /// </summary>
  public AudioSource BGM;
  /// <summary>
  /// Beam sound
  /// </summary>
  public AudioSource Beam_SE;
  /// <summary>
  /// successful clap sounds
  /// </summary>
  public AudioClip Clap;

  /// <summary>
  /// flag that displays the number of trials currently in progress
  /// </summary>
  public static bool Shot_Down_txt_Flag = false;
  /// <summary>
  /// When the stage is cleared, set the Flag to the outer frame and make a comparison
  /// </summary>
  public static bool Clear_flag = false;
  /// <summary>
  /// Flag to end the experiment and move to the next stage
  /// </summary>
  public static bool Exit_Flag = false;
  /// <summary>
  /// Flag to reduce the number of loads
  /// </summary>
  private bool load_Flag = false;
  /// <summary>
  /// When exiting, a flag to prevent the processing that has been written in front of it
  /// </summary>
  public static bool Nextexit_Flag = false;
  /// <summary>
  /// General counter
  /// </summary>
  private int count_flag = 0;
  /// <summary>
  /// Counter1
  /// </summary>
  private int false_count = 0;
  /// <summary>
  /// Counter2
  /// </summary>
  private int true_count = 0;
  /// <summary>
  /// Stage number
  /// </summary>
  public static int stage_num = 0;
  /// <summary>
  /// Stage number handed to the result screen
  /// </summary> 
  private int result_Num = 0;
  /// <summary>
  /// Interval between stages
  /// </summary>
  public static bool Interval = false;
  /// <summary>
  /// Write index for Bomb_pos
  /// </summary>
  private int pos_count;
  /// <summary>
  /// infinity mode
  /// </summary>
  public static bool Infinity;
  [Tooltip("Key Setting")]
  public GameObject Key_Setting_Btn;
  private int key_set_btn_counter;
  // Gun Type
  public GameObject Lazer_Gun;
  public GameObject Ai_Chan;
  public GameObject NojaOji;
  public GameObject Kagamine_Ren;
  [SerializeField]
  [Tooltip("")]
  private GameObject crashscene_nextscene_btn;
  [Tooltip("buttonSE play")]
  public AudioSource SE;
  [SerializeField]
  [Tooltip("Only Intro_Panel_Mode. given the multilingualized name.")]
  private string[] key_StageName;
  /// <summary>
  /// Only Intro_Panel_Mode. Table of the multilingualized name is set.
  /// </summary>
  private string[] text_StageNumber;
  /// <summary>
  /// string variable for score (multilingual)
  /// </summary>
  private string str_Score, str_Count, str_Stage;
  /// <summary>
  /// Start is called before the first frame update.
  /// </summary>
  void Awake() {
    // Static fields outlive a scene reload, so every flag and counter is reset in Awake and Start;
    // a value left out would leak from the last run into the next.
    key_set_btn_counter = 0;
    Fade_Canvas = GameObject.Find("Fade_Canvas");
    // Frame rate is pinned at 30, so per-frame work such as the debug text rebuild runs at most
    // about 30 times a second.
    Application.targetFrameRate = 30;

    N_Of_Destroy_object = 0;
    highScore = SaveGame.Load<int>(key, 0);

    // Gun_Type_Num picks which weapon object stays active. Case 3 (None) deactivates all four, so
    // that choice shows no player object and RayShot's ray shoots; a value outside 0 to 3 leaves
    // every object in its scene state.
    switch (Gun_Type.Gun_Type_Num) {
      // lazer
      case 0:
        Lazer_Gun.SetActive(true);
        Ai_Chan.SetActive(false);
        NojaOji.SetActive(false);
        Kagamine_Ren.SetActive(false);
        break;
      // ai
      case 1:
        Lazer_Gun.SetActive(false);
        Ai_Chan.SetActive(true);
        NojaOji.SetActive(false);
        Kagamine_Ren.SetActive(false);
        break;
      // noja
      case 2:
        Lazer_Gun.SetActive(false);
        Ai_Chan.SetActive(false);
        NojaOji.SetActive(true);
        Kagamine_Ren.SetActive(false);
        break;
      // ren
      case 3:
        Lazer_Gun.SetActive(false);
        Ai_Chan.SetActive(false);
        NojaOji.SetActive(false);
        Kagamine_Ren.SetActive(false);
        break;
    }

    // Mode 0 and mode 1 each read their own infinity setting. Any other stored value leaves
    // Infinity as it was, and since it is static that can be the previous run's value.
    switch (Mode_Drop_Down.Mode) {
      case 0:
        if (DontDestroyObject.Infinity_Num_5 == 0) {
          Infinity = false;
        } else if (DontDestroyObject.Infinity_Num_5 == 1) {
          Infinity = true;
        }
        break;
      case 1:
        if (DontDestroyObject.Infinity_Num_1 == 0) {
          Infinity = false;
        } else if (DontDestroyObject.Infinity_Num_1 == 1) {
          Infinity = true;
        }
        break;
    }
  }

  // Use this for initialization
  void Start() {
    debug_flag = false;
    Nextexit_Flag = false;
    load_Flag = false;
    Exit_Flag = false;
    Finish = false;
    Fade_Out = false;
    endroll_num = 0;
    BGM_fade_timer = 1;
    Bomb_pos_Counter = 0;
    txt_size_flag = 0;
    Drop_Counter = 0;
    All_Drop_Counter = 0;
    exit_endroll = false;

    this.Title_btn.SetActive(false);
    this.Rst_btn.SetActive(false);
    this.Exit_btn.SetActive(false);

    Reloading = false;
    text_Color_Change = false;
    Clear_flag = false;
    Next_Game_Flag = false;
    Shot_Down_txt_Flag = true;
    Interval = false;

    // New containers replace the static ones so bomb positions from a previous run are dropped.
    Bomb_Pos = new List<Vector3>();
    Bomb_pos = new Vector3[5];
    Reload_Btn1 = GameObject.Find("Canvas/Button");
    Reload_Btn2 = GameObject.Find("Canvas/Button (1)");
    Reload_Btn3 = GameObject.Find("Canvas/Button (2)");
    Reload_Btn4 = GameObject.Find("Canvas/Button (3)");
    gage_Canvas1 = GameObject.Find("Canvas/Canvas");
    gage_Canvas2 = GameObject.Find("Canvas/Canvas (1)");
    gage_Canvas3 = GameObject.Find("Canvas/Canvas (2)");
    gage_Canvas4 = GameObject.Find("Canvas/Canvas (3)");
    timer_txt = GameObject.Find("Canvas/Timer");
    Next_Btn = GameObject.Find("Canvas/Next_Btn");
    Exit_Panel_Mode_Btn = GameObject.Find("Canvas/Exit_Panel_Mode_Btn");
    // The Next_Panels stage count is reset here because mode 1 compares it against 4 to decide
    // whether another stage follows.
    Next_Panels.count = 0;
    Next_Btn.SetActive(false);
    Exit_Panel_Mode_Btn.SetActive(false);
    stage_Txt = GameObject.Find("Canvas/Stage_txt");
    score_Txt = GameObject.Find("Canvas/Score_txt");
    Debug_txt = GameObject.Find("Canvas/Debug_txt");
    Stage_Text = stage_Txt.GetComponent<TextMeshProUGUI>();
    Score_Text = score_Txt.GetComponent<Text>();
    
    debug_txt = Debug_txt.GetComponent<Text>();
    debug_txt.text = "";
    debug_count = 0;
    Debug_Back = GameObject.Find("Canvas/Debug_Back");
    Debug_Back.SetActive(false);

    // Mode 0 has no stages, so the stage and score labels are hidden.
    if (Mode_Drop_Down.Mode == 0) {
      stage_Txt.SetActive(false);
      score_Txt.SetActive(false);
    }

        // set the stage string for display
    string key_language = Localize.Get_LangageKey(Localize.langage);
    // Every key in key_StageName must exist in the localisation table for the current language, or
    // the lookup throws. At least one entry is needed, because index 0 and the last index are both
    // read.
    text_StageNumber = new string[key_StageName.Length];
    for(int i = 0; i < text_StageNumber.Length; i++) {
      text_StageNumber[i] = Localize._localizeData[key_StageName[i]][key_language];
    }
    Debug.Log(string.Join(",", text_StageNumber));
    // Shows "first/last", e.g. with names A..E the label reads "A/E".
    Stage_Text.text = text_StageNumber[0] + "/" + text_StageNumber[text_StageNumber.Length - 1];

    str_Score = Localize._localizeData["SCORE"][Localize.Get_LangageKey()];
    str_Stage = Localize._localizeData["STAGE"][Localize.Get_LangageKey()];
    str_Count = Localize._localizeData["COUNTS"][Localize.Get_LangageKey()];
    Score_Text.text = str_Score + " : 0";


    shot_down_txt = GameObject.Find("Canvas/Shoot_down_txt");

    // Infinity hides the countdown; otherwise the preset Count_Timer shows with one decimal, e.g.
    // 30 gives "30.0s".
    if (Infinity) {
      timer_txt.GetComponent<Text>().text = "∞";
    } else if (Infinity == false) {
      timer_txt.GetComponent<Text>().text = Count_Timer.ToString("N1") + "s";
    }

    if (Mode_Drop_Down.Mode == 0) {
      if (Infinity) {
        shot_down_txt.GetComponent<Text>().text = "Break out !!";
      } else if (Infinity == false) {
        shot_down_txt.GetComponent<Text>().text = "Keep break out within " + Count_Timer.ToString("N1") + "s!";
      }
    }

    Gameobject_timer_txt = timer_txt.GetComponent<Text>();
    drop_count_txt = Counts_txt.GetComponent<Text>();

    txt_size_M = new Vector2(0.9f, 0.9f);
    txt_size_S = new Vector2(0.85f, 0.85f);

    count_flag = 0;
    false_count = 0;
    true_count = 0;
    stage_num = 0;
    pos_count = 0;
  }

  // Update is called once per frame
  void Update() {
    // Key_Setting
    if (Input.GetKeyDown(KeyCode.Q)) {
      // Q toggles the key-setting button. Odd presses hide it and even presses show it again, then
      // the counter resets to 0 so it never grows.
      ++key_set_btn_counter;
      if (key_set_btn_counter % 2 == 1) {
        this.Key_Setting_Btn.SetActive(false);
      } else if (key_set_btn_counter % 2 == 0) {
        this.Key_Setting_Btn.SetActive(true);
        key_set_btn_counter = 0;
      }
    }

    // E ends the run. stage_num is decremented because the exit block below adds 1 back when it
    // works out result_Num, which cancels out for the same stage.
    if (Input.GetKeyDown(KeyCode.E)) {
      Exit_Flag = true;
      stage_num--;
    }

    if (Input.GetKeyDown(KeyCode.D)) {
      debug_count++;

      // D toggles the debug overlay the same odd/even way. Turning it off clears the text so stale
      // values do not linger.
      if (debug_count % 2 != 0) {
        debug_flag = true;
        Debug_Back.SetActive(true);
      } else if (debug_count % 2 == 0) {
        debug_flag = false;
        Debug_Back.SetActive(false);
        debug_txt.text = "";
      }
    }

    if (debug_flag) {
      debug_txt.text
        = "---レベル切り替え条件---" + "\n"
        + "Drop_Counter == Counter" + "\n"
        + "Clear_flag == false" + "\n"
        + "Mode_Drop_Down.Mode == 1" + "\n"
        + "Next_Panels.count != 4" + "\n"
        + "---Debug---" + "\n"
        + "Drop_Counter: " + Drop_Counter.ToString() + "\n"
        + "Counter: " + Counter.ToString() + "\n"
        + "Clear_flag: " + Clear_flag.ToString() + "\n"
        + "Mode_Drop_Down.Mode: " + Mode_Drop_Down.Mode.ToString() + "\n"
        + "Next_Panels.count: " + Next_Panels.count.ToString();
    }

    if (Nextexit_Flag) {
      Exit_Btn_SetActive();
      Nextexit_Flag = false;
    }

    // count_flag, false_count and true_count together make a two-state latch. Each time
    // Shot_Down_txt_Flag flips, exactly one of these blocks runs once, then moves count_flag on so
    // it does not fire again the next frame.
    if (!Shot_Down_txt_Flag && false_count == count_flag) {
      shot_down_txt.SetActive(false);
      count_flag++;
      true_count = count_flag;
    }

    // Entering a new stage raises stage_num and refills bullets to 160. In mode 1 stage_num
    // indexes text_StageNumber with a minus 1, so it has to stay between 1 and the table length.
    if (Shot_Down_txt_Flag && true_count == count_flag) {
      Debug.Log(Mode_Drop_Down.Mode);

      shot_down_txt.SetActive(true);
      stage_num++;
      if (Mode_Drop_Down.Mode == 1) {
        shot_down_txt.GetComponent<Text>().text = str_Stage + " " + stage_num.ToString();
        Stage_Text.text = text_StageNumber[stage_num - 1] + "/ " + text_StageNumber[text_StageNumber.Length - 1];
      }
      count_flag++;
      false_count = count_flag;
      Bullet_Set.bullet_num = 160;
    }

    drop_count_txt.text = str_Score + " " + Drop_Counter.ToString() + " / " + Counter.ToString();

    if (Mode_Drop_Down.Mode == 1) {
      Score_Text.text = str_Score + All_Drop_Counter.ToString();
    }

    // Once the score passes 99, the counter text shrinks over two frames, first to 0.9 and then to
    // 0.85. txt_size_flag stops it at 2, so later frames leave the scale alone.
    if (Drop_Counter > 99 && Drop_Counter < 1000 && txt_size_flag == 0) {
      Counts_txt.GetComponent<RectTransform>().localScale = txt_size_M;
      txt_size_flag = 1;
    } else if (Drop_Counter > 99 && Drop_Counter < 1000 && txt_size_flag == 1) {
      Counts_txt.GetComponent<RectTransform>().localScale = txt_size_S;
      txt_size_flag = 2;
    }

    //Back to title
    if (Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.Escape)) {
      SE.Play();
      StartCoroutine(Delay());
    }

    //Restart
    if (Input.GetKeyDown(KeyCode.R)) {
      SE.Play();
      StartCoroutine(Delay2());
    }

    //BGM Mute
    if (Input.GetKeyDown(KeyCode.B)) {
      StartCoroutine(BGM_SE_MuteManagement.MuteStateChange());
      Debug.Log("AudioSetting_Canvas.MixerChange()");
    }

    if (Input.GetKeyDown(KeyCode.G)) {
      SE.Play();
      FindObjectOfType<GazeLinkLine_Create>().gazeLinkLineBoolReset();
    }

    if (Input.GetKeyDown(KeyCode.E)) {
      SE.Play();
    }

    if (Input.GetKeyDown(KeyCode.M)) {
      SE.Play();
      Cursor.visible = !Cursor.visible;
    }

    //Timer display (not in infinity mode)

    if (Bullet_Set.count_true && !Finish && Infinity == false) {
      // The countdown only runs once Bullet_Set.count_true is set, so time does not drain before
      // shooting starts or during an interval.
      Count_Timer -= Time.deltaTime;
      Gameobject_timer_txt.text = Count_Timer.ToString("f1") + "s";

      if (Count_Timer < 10 && !text_Color_Change) {
        // The Color constructor takes components from 0 to 1, so 255 is clamped and this gives
        // pure red. The flag makes the change happen only once.
        Gameobject_timer_txt.color = new Color(255, 0, 0);
        text_Color_Change = true;
      }
    }

    // load_Flag makes this exit handling run a single time per scene, even though Exit_Flag stays
    // true.
    if (Exit_Flag && load_Flag == false) {
      Debug.Log("Load_Ending.");
      Finish_txt.GetComponent<Text>().text = "Finish!";

      FindObjectOfType<GazeView>().HeatMapCrateing(false);
      Result_Manager.Score = N_Of_Destroy_object;

      // Finishing stage 5 with every target hit is reported as result 6; any other exit reports
      // the next stage number.
      if (stage_num != 5 || Drop_Counter != Counter) {
        result_Num = stage_num + 1;
      } else {
        result_Num = 6;
      }

      Panel_Mode_Result_Manager.result_Stage_Num = result_Num;

      crashscene_nextscene_btn_init();

      Next_Btn.SetActive(false);
      Exit_Panel_Mode_Btn.SetActive(false);
      load_Flag = true;
    }

    // A stage ends on timeout or once every target is hit. Clear_flag latches the result so the
    // code below runs once, until Create_Target's flow clears it again from elsewhere.
    if (Count_Timer <= 0 || Drop_Counter == Counter) {
      if (!Clear_flag) {
        switch (Mode_Drop_Down.Mode) {
          case 0:
            Finish = true;
            Finish_txt.GetComponent<Text>().text = "Finish!";
            if (exit_endroll == false) {
              // exit_endroll guards the one-time wrap-up: it stops all shot sounds, closes the
              // heat map and shows the result button.
              Animation_controller.Animation_flag_clear = true;
              Bullet_Set.Shot_Beam_flag = false;
              Shot_Sound.GetComponent<AudioSource>().Stop();
              Shot_Sound_Ai.GetComponent<AudioSource>().Stop();
              Shot_Sound_Noja.GetComponent<AudioSource>().Stop();
              Shot_Sound_Ren.GetComponent<AudioSource>().Stop();

              FindObjectOfType<GazeView>().HeatMapCrateing(false);
              Result_Manager.Score = N_Of_Destroy_object;

              crashscene_nextscene_btn_init();

              exit_endroll = true;
            }
            Clear_flag = true;
            // Returning here skips the endroll switch for this frame.
            return;

          case 1:
            // In mode 1, a full clear while fewer than 4 panels have been shown starts an interval
            // for the next stage. A timeout, or a clear on the last panel, ends the experiment.
            if (Drop_Counter == Counter && Next_Panels.count != 4) {
              Create_Target();
            } else {
              Finish_txt.GetComponent<Text>().text = "Finish!";
              Shot_Sound.GetComponent<AudioSource>().Stop();
              Shot_Sound_Ai.GetComponent<AudioSource>().Stop();
              Shot_Sound_Noja.GetComponent<AudioSource>().Stop();
              Shot_Sound_Ren.GetComponent<AudioSource>().Stop();

              FindObjectOfType<GazeView>().HeatMapCrateing(false);
              Result_Manager.Score = N_Of_Destroy_object;
              // Unlike the E-exit path, stage_num is used without adding 1 here, because no
              // decrement came before it.
              if (stage_num != 5 || Drop_Counter != Counter) {
                result_Num = stage_num;
              } else {
                Animation_controller.Animation_flag_clear = true;
                Bullet_Set.Shot_Beam_flag = false;
                result_Num = 6;
              }
              Panel_Mode_Result_Manager.result_Stage_Num = result_Num;
              crashscene_nextscene_btn_init();
            }
            Clear_flag = true;
            Finish = true;
            return;
        }
      }
    }

    switch (endroll_num) {
      case 0:
        break;

      case 1:
        // During endroll, BGM_fade_timer starts at 1 and is used straight as the volume, so the
        // music fades to silence over about one second. Going below 0 is clamped by AudioSource.
        BGM_fade_timer -= Time.deltaTime;
        Fade_Out = true;
        Fade_Controller.isFadeout = true;
        Fade_Canvas.SetActive(true);
        BGM.volume = BGM_fade_timer;
        Beam_SE.volume = BGM_fade_timer;
        Reload_Btn1.SetActive(false);
        Reload_Btn2.SetActive(false);
        Reload_Btn3.SetActive(false);
        Reload_Btn4.SetActive(false);
        gage_Canvas1.SetActive(false);
        gage_Canvas2.SetActive(false);
        gage_Canvas3.SetActive(false);
        gage_Canvas4.SetActive(false);
        Counts_txt.SetActive(false);
        break;
    }
  }

  /// <summary>
  /// Prepare the next stage after the current stage is cleared
  /// </summary>
  private void Create_Target() {
    Animation_controller.Animation_flag_clear = true;

    // The integer Random.Range excludes the upper bound, so 0 to 4 covers the five messages below.
    int number = Random.Range(0, 5);

    Infinity = false;

    Next_Game_Flag = true;
    Bullet_Set.Shot_Beam_flag = false;

    Shot_Sound.GetComponent<AudioSource>().Stop();
    Shot_Sound_Ai.GetComponent<AudioSource>().Stop();
    Shot_Sound_Noja.GetComponent<AudioSource>().Stop();
    Shot_Sound_Ren.GetComponent<AudioSource>().Stop();

    GetComponent<AudioSource>().PlayOneShot(Clap);

    Bullet_Set.count_true = false;
    Play_Particle.Particle_enabled = false;
    Next_Btn.SetActive(true);
    Exit_Panel_Mode_Btn.SetActive(true);
    Bullet_Set.bullet_num = 160;
    Reloading = true;
    Interval = true;

    FindObjectOfType<GazeView>().HeatMapCrateing(false);

    switch (number) {
      case 0:
        Finish_txt.GetComponent<Text>().text = "Yeah!";
        break;

      case 1:
        Finish_txt.GetComponent<Text>().text = "Good!";
        break;

      case 2:
        Finish_txt.GetComponent<Text>().text = "Cool!";
        break;

      case 3:
        Finish_txt.GetComponent<Text>().text = "Great!";
        break;

      case 4:
        Finish_txt.GetComponent<Text>().text = "Nice!";
        break;
    }
  }

  /// <summary>
  /// Control active state of Exit_Btn
  /// </summary>
  private void Exit_Btn_SetActive() => Exit_Panel_Mode_Btn.SetActive(false);

  /// <summary>
  /// S state of the transfer destination link button at the end of the experiment
  /// </summary>
  private void crashscene_nextscene_btn_init() {
    // Each call adds another listener and never removes one. If this runs more than once, one
    // click fires Endroll once per listener added.
    if (crashscene_nextscene_btn != null) {
      // （link event）
      crashscene_nextscene_btn.GetComponent<Button>().onClick.AddListener(
          () => {
            StartCoroutine("Endroll");
            crashscene_nextscene_btn.SetActive(false);
          }
      );

      // （Show）
      crashscene_nextscene_btn.SetActive(true);
      Reload_Btn1.SetActive(false);
      Reload_Btn2.SetActive(false);
      Reload_Btn3.SetActive(false);
      Reload_Btn4.SetActive(false);
      Reloading = false;
    }
  }

  /// <summary>
  /// Run endroll onetime in 1 second prefer.
  /// </summary>
  /// <returns></returns>
  private IEnumerator Endroll() {
    yield return new WaitForSeconds(1.0f);
    endroll_num = 1;
  }

  /// <summary>
  /// Store a bomb position
  /// </summary>
  /// <param name="pos"></param>
  public void Input_Bomb_Pos(Vector3 pos) {
    Debug.Log("pos: " + pos.ToString());
    // pos_count has to be a valid index from 0 to 4 when writing; it goes back to 0 after slot 4,
    // so the five slots fill in turn and then the oldest is overwritten.
    Bomb_pos[pos_count] = pos;
    ++pos_count;
    if (pos_count >= 5) {
      pos_count = 0;
    }
  }

  /// <summary>
  /// Puts the timer colour back to yellow and allows the under-10-seconds red switch to happen
  /// again.
  /// </summary>
  public void Reset_Timer() {
    Gameobject_timer_txt.color = new Color(1.0f, 1.0f, 0.0f);
    text_Color_Change = false;
  }

  /// <summary>
  /// Transit to "Title" (hot reload, Less than 1 second delay)
  /// </summary>
  /// <returns></returns>
  private IEnumerator Delay() {
    // Real time, so the wait also ends while the game is paused with timeScale 0.
    yield return new WaitForSecondsRealtime(0.5f);
    SceneManager.LoadScene("TitleScene");
    // Time.timeScale is a global setting that survives a scene load, so it is restored to 1 here.
    Time.timeScale = 1f;
  }

  /// <summary>
  /// Transit to "MainScene" try again (hot reload, Less than 1 second delay)
  /// </summary>
  /// <returns></returns>
  private IEnumerator Delay2() {
    yield return new WaitForSecondsRealtime(0.5f);
    SceneManager.LoadScene("MainScene");
    Time.timeScale = 1f;
  }

  /// <summary>
  /// Wait for the SE to finish before leaving the game
  /// </summary>
  /// <returns></returns>
  private IEnumerator Game_Exit() {

    // Waits for the button sound to finish playing before the application quits, so the sound is
    // not cut off.
    while (SE.isPlaying) {
      yield return null;
    }

    // Quit the application
    Application.Quit();
  }
}
