/*
 * Keeps the gaze-input button's tint in step with the static Gazemouse_is_running flag, white when
 * on and dark grey when off, and forwards clicks to Exe_awake. Start looks up the Exe_awake and
 * Select_SE objects by name and sets the first tint. Update repaints only when the flag differs
 * from the value remembered in memory.
 */
using UnityEngine;
using UnityEngine.UI;

public class EyeCon_Controll : MonoBehaviour
{
    //OverlayMouseのGazeMouseの状態を参照
    public static bool Gazemouse_is_running;

    private bool memory;

    //GazeMouseボタンの画像を参照
    Image this_image;

    //true: シーン移行中。移行中は操作してほしくないので変更させない。falseで初期化
    bool sceneJudge;

    //ボタンの参照
    Button thisBtn;

    //ブロック入力の時はボタンの状態を明示したくないので変えます
    private Color onColor;
    private Color offColor;

    Exe_awake exe_Awake;

    //GazeBtnを押したときの音を出すやつ
    AudioSource selectSE;

    // Start is called before the first frame update
    void Start()
    {
        thisBtn = gameObject.GetComponent<Button>();
        this_image = gameObject.GetComponent<Image>();

        // GameObject.Find sees only active objects, so this throws if no active Exe_Awaker(Clone)
        // exists when Start runs. The same applies to Select_SE below.
        exe_Awake = GameObject.Find("Exe_Awaker(Clone)").GetComponent<Exe_awake>();

        selectSE = GameObject.Find("Select_SE").GetComponent<AudioSource>();

        //Onの時は真っ白、Offのときは暗くする（真っ黒にしたかったけど、視認性が最悪になるのでやめました）
        onColor = new Color(1, 1, 1);
        offColor = new Color(0.3f, 0.3f, 0.3f);

        //OnになっていればImage（真っ白）
        if (Gazemouse_is_running)
        {
            this_image.color = onColor;
        }

        //OffになっていればOffImage（暗黒）
        if (Gazemouse_is_running == false)
        {
            this_image.color = offColor;
        }
        //変更の検出をあらかじめ設定
        memory = Gazemouse_is_running;

        // While sceneJudge is true, Update leaves the tint and memory untouched, so a change made
        // then is picked up once it turns false.
        sceneJudge = false;
    }

    // Update is called once per frame
    void Update()
    {
        //前回から状態が変わったかを検出
        //前回とGazemouse_is_runningが違うとき
        if (sceneJudge == false && memory != Gazemouse_is_running)
        {
            //視線入力のモードがTrueなら
            if (Gazemouse_is_running)
            {
                //画像の切り替え
                this_image.color = onColor;
            }
            //視線入力のモードがFalseなら
            else if (Gazemouse_is_running == false)
            {
                //画像の切り替え
                this_image.color = offColor;
            }
            //memoryに現在の変数の状態を格納することで変更を検出
            memory = Gazemouse_is_running;
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            // X only plays the select sound; it does not start gaze input through exe_Awake.
            selectSE.Play();
        }
    }

    //この関数でクリック音を出す
    public void Clicked()
    {
        //ボタンに設定したSEを再生
        selectSE.Play();
        //視線入力開始の処理
        exe_Awake.ClickedGazeBtn();

        Debug.Log("ここ呼んでる");
        
    }
}
