/*
 * Runs the panel-mode result screen as a timed reveal. Start reads the static result_Stage_Num and
 * Game_Manager.All_Drop_Counter into the texts, hides texts and buttons, and picks the comment
 * text and color by stage number, marking stages 5 and 6 for the cracker effect. Update advances
 * timer_flag from 0 to 3 as time passes, showing each part with a sound, while Escape returns to
 * the title and B toggles mute through a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Panel_Mode_Result_Manager : MonoBehaviour
{
    public ParticleSystem Cracker;
    public ParticleSystem Cracker2;
    public GameObject Comment_txt;//コメントテキスト
    public GameObject Result_txt;
    public GameObject You_Have_txt;
    public GameObject Score_txt;
    GameObject Title_btn;
    GameObject Restart_btn;
    GameObject Exit_btn;

    private Text comment_Text;//コメント文字

    private Text result_Text;
    private Text score_txt;//スコアテキスト
    private float timer;
    /// <summary>
    /// Reveal stage: 0 waiting, 1 after the You Have text, 2 after result and score, 3 finished;
    /// each branch needs the previous value.
    /// </summary>
    private int timer_flag;

    /// <summary>
    /// Read in Start, so it must be set before this scene loads; the switch below uses it as is,
    /// e.g. 5 gets Pretty good! and the crackers.
    /// </summary>
    public static int result_Stage_Num;//外部から結果画面シーンのシーン数とを取得するための変数
    private bool cracker_Flag;
    public AudioClip Don;
    public AudioClip Dodon;
    public AudioClip Audience;
    public AudioClip Cracker_SE;
    public AudioSource BGM;
    public AudioSource Select_SE;

    void Start()
    {
        comment_Text = Comment_txt.GetComponent<Text>();
        result_Text = Result_txt.GetComponent<Text>();
        score_txt = Score_txt.GetComponent<Text>();
        // Found by path under an object named Canvas; SetActive is called on each below, so a
        // missing one throws.
        Title_btn = GameObject.Find("Canvas/Title_btn");
        Restart_btn = GameObject.Find("Canvas/Rst_btn");
        Exit_btn = GameObject.Find("Canvas/Exit_btn");

        timer = 0.0f;//行動時間
        timer_flag = 0;
        BGM.volume = 0.3f;
        result_Text.text = "STAGE " + (result_Stage_Num - 1).ToString();//例外処理を行わないと結果画面に行くことはできない。//1回シーン遷移をしているので+1くらいないとステージ数があわない。
        score_txt.text = "Score" + ":  " + Game_Manager.All_Drop_Counter.ToString();//スコアの表示
        Result_txt.SetActive(false);
        You_Have_txt.SetActive(false);

        Score_txt.SetActive(false);

        cracker_Flag = false;
        Title_btn.SetActive(false);
        Restart_btn.SetActive(false);
        Exit_btn.SetActive(false);
        // Values outside 0 to 6 skip every case, so the comment keeps its scene settings and is
        // not hidden here.
        switch (result_Stage_Num)
        {
            case 0:
                comment_Text.fontSize = 60;//例外処理を行わないと結果画面に行くことはできない　よってStage0はこない。
                comment_Text.color = new Color(0, 0, 1);
                comment_Text.text = "You still have a ways to go!";
                Comment_txt.SetActive(false);
                break;
            case 1:

                comment_Text.fontSize = 60;
                comment_Text.color = new Color(0, 0, 1);
                comment_Text.text = "You still have a ways to go!";
                Comment_txt.SetActive(false);
                break;
            case 2:
                comment_Text.text = "Keep Trying!";
                comment_Text.color = new Color(0, 0.5f, 1);
                Comment_txt.SetActive(false);

                break;
            case 3:
                comment_Text.text = "Not too bad!";
                comment_Text.color = new Color(1, 1, 0);
                Comment_txt.SetActive(false);

                break;
            case 4:
                comment_Text.fontSize = 65;
                comment_Text.text = "Almost had it! One More!";
                comment_Text.color = new Color(1, 0, 1);
                Comment_txt.SetActive(false);

                break;
            case 5:
                comment_Text.text = "Pretty good!";
                comment_Text.color = new Color(0.5f, 0.5f, 1);
                cracker_Flag = true;
                Comment_txt.SetActive(false);

                break;
            case 6:
                comment_Text.text = "It's perfect!!";
                comment_Text.color = new Color(1, 0, 0);
                cracker_Flag = true;
                Comment_txt.SetActive(false);

                break;


        }

    }


    void Update()
    {
        // Scaled time since the scene started; drives the reveal steps below.
        timer += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("TitleScene");

            Select_SE.GetComponent<AudioSource>().Play();
        }


        // Else-if chain: at most one step fires per frame, so a long frame that jumps timer past 3
        // still shows the three steps on three successive frames.
        if (timer >= 1.0f && timer_flag == 0)
        {
            You_Have_txt.SetActive(true);
            GetComponent<AudioSource>().PlayOneShot(Don);
            timer_flag = 1;
        }
        else if ((timer > 2.0f) && (timer_flag == 1))
        {
            Result_txt.SetActive(true);
            Score_txt.SetActive(true);
            GetComponent<AudioSource>().PlayOneShot(Don);
            timer_flag = 2;
        }
        else if ((timer > 3.0f) && (timer_flag == 2))
        {
            Comment_txt.SetActive(true);
            GetComponent<AudioSource>().PlayOneShot(Dodon);
            BGM.volume = 1f;
            Title_btn.SetActive(true);
            Restart_btn.SetActive(true);
            Exit_btn.SetActive(true);

            // Cleared after playing so the effect is triggered once; timer_flag = 3 also ends the
            // chain.
            if (cracker_Flag)
            {
                GetComponent<AudioSource>().PlayOneShot(Audience);
                GetComponent<AudioSource>().PlayOneShot(Cracker_SE);
                Cracker.Play();
                Cracker2.Play();
                cracker_Flag = false;
            }

            timer_flag = 3;
        }
        // B toggles the mute state through a coroutine run on this object.
        if (Input.GetKeyDown(KeyCode.B))
        {
            StartCoroutine(BGM_SE_MuteManagement.MuteStateChange());
            Debug.Log("AudioSetting_Canvas.MixerChange()");
        }

    }

}
