/*
 * Declares the Title_Manager references assigned in the Inspector and the static settings that
 * other code reads. The click sound, tab arrays, gaze-trace controls and order buttons are used by
 * the setup methods in the other part of this class. The static fields belong to the type, not to
 * one instance, so their values remain after this manager is destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class Title_Manager : MonoBehaviour
{
    [SerializeField]
    private AudioSource clickSE;

    public GameObject Option_Canvas;
    public GameObject Time_Option_Canvas;

    //----r,g,b用の変数宣言----
    public GameObject r_Slider;
    public GameObject g_Slider;
    public GameObject b_Slider;

    private int Width;
    private int Height;

    /// <summary>
    /// Set in Awake from the code stored in DontDestroyObject.BGM_Play.
    /// </summary>
    public static bool BGM_Play;

    public static bool BGM_Changed;

    [SerializeField]
    private Button[] OptionTab_Button;

    [SerializeField]
    private GameObject[] OptionTab_Panel;

    [SerializeField]
    private Button defalt_Button;

    [SerializeField]
    private GameObject defalt_dialog_Panel;

    [SerializeField]
    private TMP_Dropdown gazeTraceColor_Dropdown;
    [SerializeField]
    private Slider gazeTraceTime_Slider;
    [SerializeField]
    private Button[] gazeTraceTime_Btn;
    [SerializeField]
    private TextMeshProUGUI gazeTraceTime_Text;

    [SerializeField]
    private Slider gazeTraceWidth_Slider;
    [SerializeField]
    private Button[] gazeTraceWidth_Btn;
    [SerializeField]
    private TextMeshProUGUI gazeTraceWidth_Text;

    [SerializeField]
    private Slider gazeTraceEnable_Slider;

    /// <summary>
    /// Filled from the gaze-trace controls: time runs from 1 to 10 seconds and width from 1 to 20,
    /// with colour taken from the dropdown's index.
    /// </summary>
    public static float GazeTrace_Time;

    public static bool GazeTrace_Flag;

    public static Color GazeTrace_Color;

    public static float GazeTrace_Width;

    [SerializeField]
    Sprite spriteImage;

    [SerializeField]
    private Button button_InOrder;
    [SerializeField]
    private Button button_Random;
}
