/*
 * Runs the result screen as a timed reveal. Start computes result_Score as Game_Manager.Counter
 * minus Game_Manager.Drop_Counter and picks a comment from it. It also loads the high score, hides
 * the texts and buttons, and lowers the music. Update advances a timer: after 1 s the heading
 * appears with a sound, after 2 s the score, and after 3 s the comment and buttons, with full
 * music volume and, for two of the comments, a voice clip. Keys can quit or toggle mute at any
 * time.
 */
using UnityEngine;
using BayatGames.SaveGameFree;
using TMPro;
using UnityEngine.UI;


public class Result_Manager : MonoBehaviour
{
    //get component
    private GameObject High_Score_txt;
    private GameObject Score_txt;
    private GameObject Title_btn;
    private GameObject Restart_btn;
    private GameObject Exit_btn;
    private GameObject Comment;

    private float timer;
    private int highScore;
    /// <summary>
    /// Steps from 0 to 1 to 2 to 3 so that each reveal sound plays once, even though its timer
    /// branch is entered on every later frame.
    /// </summary>
    private int sound_counts;
    /// <summary>
    /// Set to 1 once the comment voice has played, which stops it from repeating each frame.
    /// </summary>
    private int count;
    private int result_Score;
    public static int Score;

    //キラキラパーティクル
    public ParticleSystem Cracker;
    //クラッカーパーティクル
    public ParticleSystem Cracker2;

    //それぞれのSE
    public AudioClip Don;
    public AudioClip Dodon;
    public AudioClip Big_Voice;
    public AudioClip Voice;
    public AudioClip Cracker_SE;

    public AudioSource BGM;

    [SerializeField] private Text total_time_text;


    public static float LapTime;

    /// <summary>
    /// 初期化処理メソッド
    /// </summary>
    void Start()
    {
        //音声再生フラグを初期化
        count = 0;
        // For example, Counter 700 and Drop_Counter 150 give 550, which selects the "ways to go"
        // comment.
        result_Score = Game_Manager.Counter - Game_Manager.Drop_Counter;
        //セーブデータのキーを指定して保存された数値を呼び出す、なければ０が呼び出される
        highScore = SaveGame.Load<int>(Game_Manager.key, 0);

        //シーン上のゲームオブジェクトを探し出しコンポーネントを入れる
        High_Score_txt = GameObject.Find("Canvas/High_Score");//スコアの見出し
        Score_txt = GameObject.Find("Canvas/Score");//合計ドロップ数の表示

        Title_btn = GameObject.Find("Canvas/Title_btn");//タイトルに戻る
        Restart_btn = GameObject.Find("Canvas/Rst_btn");//リスタート
        Exit_btn = GameObject.Find("Canvas/Exit_btn");//アプリケーションを終了

        Comment = GameObject.Find("Canvas/Comment");//感想

        //テキストにスコアを入れて画面上に表示
        High_Score_txt.GetComponent<Text>().text = "Score:";
        // The number shown is Drop_Counter, not result_Score.
        Score_txt.GetComponent<Text>().text = Game_Manager.Drop_Counter.ToString() + " !";

        //BGMの音量調節
        BGM.volume = 0.3f;

        //スコアが５００ポイントを超えたら
        if (result_Score > 500)
        {
            Comment.GetComponent<Text>().fontSize = 60;
            Comment.GetComponent<Text>().text = "You still have a ways to go.";
        }
        //スコアが０より大きく５００以下だったら
        else if (500 >= result_Score && result_Score > 0)
        {
            Comment.GetComponent<Text>().fontSize = 80;
            Comment.GetComponent<Text>().color = new Color(255, 0, 0);
            Comment.GetComponent<Text>().text = "Almost had it! One More!";
        }
        //スコアが０だったら
        else if (result_Score == 0)
        {
            // Only an exact 0 reaches this branch. A negative result_Score matches none of the
            // three, so the comment keeps its text from the scene.
            Comment.GetComponent<Text>().color = new Color(255, 255, 0);
            Comment.GetComponent<Text>().text = "Congratulation!!";
        }

        //各種Componentを非表示
        Score_txt.SetActive(false);
        Title_btn.SetActive(false);
        Restart_btn.SetActive(false);
        Exit_btn.SetActive(false);
        Comment.SetActive(false);
        High_Score_txt.SetActive(false);

        HeatMap.HeatMap_Image_Enabled = true;

        timer = 0f;
        sound_counts = 0;

        // Shown with one decimal, so a LapTime of 12.345 becomes "12.3s".
        total_time_text.text = LapTime.ToString("F1") + "s";

    }

    /// <summary>
    /// 更新処理メソッド
    /// </summary>
    void Update()
    {
        // The nested checks make the stages cumulative: at 2.5 s the heading and the score are
        // both shown and stay re-activated every frame after.
        timer += Time.deltaTime;

        //経過秒数に応じて順に表示する
        if (timer > 1f)//（ドン）
        {
            if (sound_counts == 0)
            {
                GetComponent<AudioSource>().PlayOneShot(Don);
                sound_counts = 1;
            }

            High_Score_txt.SetActive(true);//（ドン）
            if (timer > 2f)//（ドン）
            {
                if (sound_counts == 1)
                {
                    GetComponent<AudioSource>().PlayOneShot(Don);//（ドン）
                    sound_counts = 2;
                }
                Score_txt.SetActive(true);//score（ドン）
                if (timer > 3f)//（ドドン）
                {
                    if (sound_counts == 2)
                    {
                        GetComponent<AudioSource>().PlayOneShot(Dodon);//（ドドン）
                        sound_counts = 3;
                        BGM.volume = 1;
                    }
                    Comment.SetActive(true);//感想
                    Title_btn.SetActive(true);//タイトルに戻る
                    Restart_btn.SetActive(true);//リスタート
                    Exit_btn.SetActive(true);//終了

                    //コメント欄に書かれている文字の結果ごとに呼び方が変化
                    if (Comment.GetComponent<Text>().text == "Congratulation!!" && count == 0)
                    {
                        //おめでとう
                        GetComponent<AudioSource>().PlayOneShot(Big_Voice);
                        //パンパン
                        GetComponent<AudioSource>().PlayOneShot(Cracker_SE);
                        //クラッカー
                        Cracker.Play();
                        Cracker2.Play();
                        //一度だけ再生
                        count = 1;
                    }
                    else if (Comment.GetComponent<Text>().text == "Almost had it! One More!" && count == 0)
                    {
                        //あと、もう一回！
                        GetComponent<AudioSource>().PlayOneShot(Voice);
                        //一度だけ再生
                        count = 1;
                    }

                    //スコアが高スコアを上回っていたらデータを保存
                    if (Score > highScore)
                    {
                        // Score is compared here, not result_Score. Once highScore is updated the
                        // check fails, so the save under Game_Manager.key happens once, although
                        // it is tested every frame.
                        Debug.Log("scan");
                        highScore = Score;
                        SaveGame.Save<int>(Game_Manager.key, highScore);
                    }
                }
            }
        }

        //リザルトシーンでのアプリケーション終了
        if (Input.GetKeyDown(KeyCode.E))
        {
            Application.Quit();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            // The B key toggles muting through a coroutine run on this component.
            StartCoroutine(BGM_SE_MuteManagement.MuteStateChange());
            Debug.Log("AudioSetting_Canvas.MixerChange()");
        }
    }
}
