/*
 * Holds settings and progress shared across scenes in static fields. Awake fills in the SaveGame
 * key strings and then loads each value, with a default for any missing entry: the RGB colour, the
 * BGM on/off flag, five stage times and five play counts. Start keeps the object alive across
 * scene loads and writes the loaded colour into a debug text. Other scripts read these statics and
 * save back under the same keys, and the keys are set only once Awake has run.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;
using UnityEngine.SceneManagement;

public class DontDestroyObject : MonoBehaviour
{
    Process cmdprocess;
    ProcessStartInfo samp;

    public GameObject Debug_text;

    public static float Material_Color_R;//Slider_1_Clicked
    public static float Material_Color_G;//Slider_1_Clicked
    public static float Material_Color_B;//Slider_1_Clicked

    //Sliderを動かすことで移動する際に流動的に値を入れ替える
    public static float Stage_1_Time;
    public static float Stage_2_Time;
    public static float Stage_3_Time;
    public static float Stage_4_Time;
    public static float Stage_5_Time;

    /// <summary>
    /// 0 means music on and 1 means off, matching what BGM_Manager writes.
    /// </summary>
    public static int BGM_Play;

    //プレイヤープリフスにそれぞれのキーを入れて、それぞれの情報を保存する
    public static string Key_Color_R;
    public static string Key_Color_G;
    public static string Key_Color_B;
    public static string Key_BGM_Play;

    public static string Key_Stage_1;
    public static string Key_Stage_2;
    public static string Key_Stage_3;
    public static string Key_Stage_4;
    public static string Key_Stage_5;


    //シーン番号を格納する変数
    public static int Image_Num;

    //無限モードでのプレイ回数を格納する変数
    public static int Infinity_Num_1;
    public static int Infinity_Num_2;
    public static int Infinity_Num_3;
    public static int Infinity_Num_4;
    public static int Infinity_Num_5;

    //プレイヤープリフスにそれぞれのキーを入れ、プレイ回数を保存する
    public static string Key_Infinity_Num_1;
    public static string Key_Infinity_Num_2;
    public static string Key_Infinity_Num_3;
    public static string Key_Infinity_Num_4;
    public static string Key_Infinity_Num_5;

    private void Awake()
    {
        //シーン番号を初期化
        Image_Num = 0;

        //スライダーの色のキーを入力し、情報の受け渡し行うときの鍵の文言を入力しておく
        Key_Color_R = "Set_Color_R";
        Key_Color_G = "Set_Color_G";
        Key_Color_B = "Set_Color_B";

        //BGM流すか流さないかのオンオフの鍵の文言を入力しておく
        Key_BGM_Play = "BGM_Play";

        //それぞれのタイムの項目の鍵の文言を作っておく
        Key_Stage_1 = "Stage_1";
        Key_Stage_2 = "Stage_2";
        Key_Stage_3 = "Stage_3";
        Key_Stage_4 = "Stage_4";
        Key_Stage_5 = "Stage_5";

        //それぞれの無限モードでプレイした回数を保存
        Key_Infinity_Num_1 = "Infinity_Num_1";
        Key_Infinity_Num_2 = "Infinity_Num_2";
        Key_Infinity_Num_3 = "Infinity_Num_3";
        Key_Infinity_Num_4 = "Infinity_Num_4";
        Key_Infinity_Num_5 = "Infinity_Num_5";

        //collor
        Material_Color_R = SaveGame.Load<float>(Key_Color_R, 0.701f); ;//0～1の間で保存してください！
        Material_Color_G = SaveGame.Load<float>(Key_Color_G, 0.008f); ;//0～1の間で保存してください！
        Material_Color_B = SaveGame.Load<float>(Key_Color_B, 0f); ;//0～1の間で保存してください！

        //BGMのオンオフ
        BGM_Play = SaveGame.Load<int>(Key_BGM_Play, 0);

        //timer
        Stage_1_Time = SaveGame.Load<float>(Key_Stage_1, 40);
        Stage_2_Time = SaveGame.Load<float>(Key_Stage_2, 50);
        Stage_3_Time = SaveGame.Load<float>(Key_Stage_3, 60);
        Stage_4_Time = SaveGame.Load<float>(Key_Stage_4, 70);
        Stage_5_Time = SaveGame.Load<float>(Key_Stage_5, 80);

        //無限モードでプレイした回数
        Infinity_Num_1 = SaveGame.Load<int>(Key_Infinity_Num_1, 0);
        Infinity_Num_2 = SaveGame.Load<int>(Key_Infinity_Num_2, 0);
        Infinity_Num_3 = SaveGame.Load<int>(Key_Infinity_Num_3, 0);
        Infinity_Num_4 = SaveGame.Load<int>(Key_Infinity_Num_4, 0);
        Infinity_Num_5 = SaveGame.Load<int>(Key_Infinity_Num_5, 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        // If the scene holding this object is loaded again, the new copy runs Awake and reloads
        // every static from saved data.
        DontDestroyOnLoad(gameObject);
        Debug_text.GetComponent<Text>().text = (Material_Color_R).ToString() + "\n" + (Material_Color_G).ToString() + "\n" + (Material_Color_B).ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
