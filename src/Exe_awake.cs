/*
 * Runs a helper executable, kept in a folder next to the game's data folder, as a hidden child
 * process and talks to it over redirected standard input and output, mirroring its gaze-mouse
 * on/off state in the UI. The first instance to wake becomes a single object that survives scene
 * loads; later instances destroy themselves. Lines the process prints arrive on a background
 * thread in OutputHandler, which updates the shared flags, brings the game window forward, or
 * parses gaze records into the static Eyes_X and Eyes_Y. On each scene change the tagged buttons
 * and images are found again and the cursor image is picked, while clicks or the X key toggle the
 * mouse by writing commands to the process.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Runtime.InteropServices;
using System.Globalization;

public class Exe_awake : MonoBehaviour {
    /// <summary>
    /// Text from the process is split first on blockSepChar into blocks, then each block on
    /// wordSepChar into fields.
    /// </summary>
    private const char blockSepChar = '#';
    private const char wordSepChar = '@';
    /// <summary>
    /// Static, so one process is shared by every instance and outlives a destroyed component;
    /// OnApplicationQuit clears it.
    /// </summary>
    private static Process cmdprocess;
    /// <summary>
    /// exe_Awake and process_flag together keep a single surviving instance: the first Awake sets
    /// both, and any later Awake that sees either one destroys its own object.
    /// </summary>
    static GameObject exe_Awake;
    static bool process_flag;
    ProcessStartInfo samp;
    GameObject awaker;
    /// <summary>
    /// True while the gaze mouse is taken to be on; both the main thread and the output thread
    /// write it.
    /// </summary>
    bool X_Push;

    /// <summary>
    /// The process reports its state as the bare lines "0" for on and "1" for off, compared after
    /// trimming.
    /// </summary>
    const string MOUSE_ON = "0";
    const string MOUSE_OFF = "1";
    string output_line;

    [SerializeField] Texture2D Cursor_image;
    [SerializeField] Texture2D CursorImage_Needle;
    /// <summary>
    /// Both lists are filled from the same tagged objects, one entry per object in each.
    /// </summary>
    private List<Image> eye_image;
    private List<Button> eye_button;

    /// <summary>
    /// Latest gaze point from an EyeToScreen record, in whole pixels with y counted from the
    /// bottom; written on the output thread.
    /// </summary>
    public static float Eyes_X, Eyes_Y;
    // Screen can be read on the main thread only, so its height is kept here for OutputHandler.
    static int screen_height;
    /// <summary>
    /// Callback type for EnumThreadWindows; returning true asks for the next window.
    /// </summary>
    protected delegate bool EnumThreadDelegate (IntPtr hWnd, IntPtr lParam);
    [DllImport ("user32.dll")] private static extern bool EnumThreadWindows (int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);
    [DllImport ("Kernel32.dll")] private static extern int GetCurrentThreadId ();
    [DllImport ("user32.dll")] private static extern bool SetForegroundWindow (IntPtr hWnd);
    /// <summary>
    /// Set in Awake from the main thread and used later to bring the game window to the front.
    /// </summary>
    private static IntPtr unityWindowHandle;
    [DllImport ("user32.dll")]
    public static extern IntPtr SetWindowPos
    (
        IntPtr hWnd,
        Int32 hWndInsertAfter,
        Int32 x,
        Int32 Y,
        Int32 cx,
        Int32 cy,
        Int32 wFlags
    );
    [DllImport ("user32.dll")]
    public static extern bool SetWindowText
    (
        IntPtr hwnd,
        String lpString
    );

    /// <summary>
    /// Runs after each scene switch, when the objects found for the previous scene are gone, so it
    /// rebuilds the button and image lists and picks the cursor again.
    /// </summary>
    void ChangedActiveScene (Scene current, Scene next) {
        string currentName = current.name;
        if (currentName == null) {
            // Scene1 に切り替わる時は、current に null が入ってくるので、分かりやすい名前をつけておく
            currentName = "Replaced";
        }
        Debug.Log ("Scenes: " + currentName + ", " + next.name);

        SerchEyeMoTButtonImage ();
        SetCursorMetod ();
    }

    void SerchEyeMoTButtonImage () {
        // Every object tagged "exe_awake" counts as a gaze toggle; when none is tagged, both lists
        // are empty and the X key does nothing.
        var controlls = GameObject.FindGameObjectsWithTag ("exe_awake");
        this.eye_image = new List<Image>();
        this.eye_button = new List<Button>();
        foreach (var control in controlls){
            this.eye_image.Add(control.GetComponent<UnityEngine.UI.Image>());
            this.eye_button.Add(control.GetComponent<UnityEngine.UI.Button>());
        }
        
        // The listener checks enabled when the click fires, not when it is added, so enabling or
        // disabling a button later takes effect without registering it again.
        foreach (Button button in eye_button){
            button.onClick.AddListener(() => {
                if(button.enabled){
                    ClickedGazeBtn();
                }
            });
        }
        
        // Images are tinted from X_Push so that a new scene shows the current state: white when
        // on, grey 0.3 when off.
        foreach (var image in eye_image){
            if (X_Push){
                image.color = new Color(1, 1, 1, 1);
            }
            else{
                image.color = new Color(0.3f,0.3f,0.3f,1);
            }
        }

        return;
    }

    /// <summary>
    /// The hotspot is the pixel of the cursor texture that acts as the click point: (64, 64) for
    /// the default image, (30, 123) for the needle.
    /// </summary>
    void SetCursorMetod () {
        Vector2 center = new Vector2 (64, 64);
        Vector2 needle_center = new Vector2(30, 123);
        // The needle cursor is used only when the saved choice is 3 and the active scene is named
        // "MainScene"; every other case falls through to the default image.
        if(Gun_Type.Gun_Type_Num == 3){
            if(SceneManager.GetActiveScene().name == "MainScene"){
                Cursor.SetCursor(CursorImage_Needle, needle_center, CursorMode.Auto);
                return;
            }
        }
        Cursor.SetCursor(Cursor_image, center, CursorMode.Auto);
    }

    void Awake () {
        // Cached here because OutputHandler runs off the main thread; Update refreshes it every
        // frame.
        screen_height = Screen.height;
        // Awake runs on the main thread, which owns the game window, so enumerating that thread's
        // windows finds it.
        GetUnityWindowHandle ();
        // Only the first instance starts the process, survives scene loads and subscribes to scene
        // changes.
        if (exe_Awake == null) {
            if (process_flag == false) {
                Process_Start();
                process_flag = true;
                DontDestroyOnLoad (this.gameObject);
                exe_Awake = this.gameObject;
                SceneManager.activeSceneChanged += ChangedActiveScene;
            } else {
                Destroy (this.gameObject);
            }
        } else {
            Destroy (this.gameObject);
        }
    }

    void Process_Start () {
        DontDestroyOnLoad (this.gameObject);
        // The process is created only once; a repeat call just sends the off command again.
        if (cmdprocess == null) {
            cmdprocess = new Process ();
            cmdprocess.StartInfo.FileName = Application.dataPath + "/../EyeMoTMouse\\EyeMoTMouse.exe"; //exeファイルのフルパス
            // Command-line argument passed to the executable as is.
            cmdprocess.StartInfo.Arguments = "30"; //引数
            // EnableRaisingEvents must be true for the Exited event to fire.
            cmdprocess.EnableRaisingEvents = true;
            cmdprocess.Exited += new EventHandler (cmdprocess_Exited);
            //ウィンドは表示させない
            cmdprocess.StartInfo.UseShellExecute = false;
            cmdprocess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            //出力をストリームに取得
            cmdprocess.StartInfo.RedirectStandardOutput = true;
            // Redirecting the streams requires UseShellExecute to be false, as set above.
            cmdprocess.StartInfo.RedirectStandardInput = true;
            //デーモンスレッドで処理の終了を待めないため、conhostが起動するのを防止できる
            cmdprocess.OutputDataReceived += new DataReceivedEventHandler (OutputHandler);
            //処理の開始
            cmdprocess.Start ();
            // BeginOutputReadLine must follow Start; from here on each line arrives in
            // OutputHandler on a thread-pool thread, with null Data when the stream closes.
            cmdprocess.BeginOutputReadLine ();
        }

        //マウスをoffにする
        cmdprocess.StandardInput.WriteLine ("mouse_off");
        // The process is told to turn the mouse off at start, and the flag is set to match.
        X_Push = false;
    }

    void Update () {
        // Refreshed every frame so that the y flip in EyeToScreen follows changes in window size.
        screen_height = Screen.height;
        if (Input.GetKeyDown (KeyCode.X)) {
            // Each enabled button's listener toggles once, so the X key acts as a click on every
            // enabled gaze button.
            foreach(Button button in eye_button){
                if(button.enabled){
                    button.onClick.Invoke();
                }
            }
            Debug.Log("X_Push");
        }
    }

    void OutputHandler (object sender, DataReceivedEventArgs args) {
        // Empty lines and the null sent at the end of the stream are skipped.
        if (!String.IsNullOrEmpty (args.Data)) {
            output_line = args.Data.Trim ();
            switch (output_line) {
                case MOUSE_ON:
                    EyeCon_Controll.Gazemouse_is_running = true;
                    // X_Push follows the program's reports too, so the next click sends the other command.
                    X_Push = true;
                    Debug.Log ("Yes!");
                    break;
                case MOUSE_OFF:
                    EyeCon_Controll.Gazemouse_is_running = false;
                    X_Push = false;
                    Debug.Log ("No!");
                    // Once the mouse is off, the game window is brought back to the front.
                    SetUnityWindowHandle();
                    break;
                // On "StartUp" the process is told to turn the mouse off and the game window is
                // brought forward, so the mouse starts off whenever the process reports that it
                // has started.
                case "StartUp":
                    cmdprocess.StandardInput.WriteLine ("mouse_off");
                    X_Push = false;
                    SetUnityWindowHandle();
                    break;
            }
            // Checked apart from the switch: any line that contains the executable's name is
            // treated as gaze data and split into records.
            if (output_line.Contains ("EyeMoTMouse")) {
                Debug.Log ("Write!");
                TobiiDataSepManage(output_line);
            }
        }
    }

    void cmdprocess_Exited (object sender, System.EventArgs e) {
    }

    /// <summary>
    /// Asks the process to exit, waits up to 1.5 seconds, then kills it if it has not ended.
    /// </summary>
    void OnApplicationQuit () {
        if (cmdprocess != null) {
            cmdprocess.StandardInput.WriteLine ("exit");
            if (!cmdprocess.WaitForExit (1500))
                cmdprocess.Kill ();
            cmdprocess.Dispose ();
            // Cleared so that later checks treat the process as gone; a later Process_Start would
            // create a new one.
            cmdprocess = null;
        }
    }

    /// <summary>
    /// Toggles the gaze mouse. When it is off, enabled images turn white, "mouse_on" is sent and
    /// the flags are set to running; when it is on, the reverse happens with grey 0.3 and
    /// "mouse_off". The flags change at once instead of waiting for the process's "0" or "1" reply,
    /// which sets them again when it arrives.
    /// </summary>
    public void ClickedGazeBtn(){
        //一応重複して起動しない様には出来てる
        if (X_Push == false) {
            foreach(var image in eye_image){
                if(image.enabled){
                    image.color = new Color(1, 1, 1, 1);
                }
            }

            //マウス起動
            cmdprocess.StandardInput.WriteLine ("mouse_on");
            X_Push = true;
            EyeCon_Controll.Gazemouse_is_running = true;
        } else if (X_Push == true) {
            foreach(var image in eye_image){
                if(image.enabled){
                    image.color = new Color(0.3f,0.3f,0.3f,1);
                }
            }

            //マウスoff
            cmdprocess.StandardInput.WriteLine ("mouse_off");
            X_Push = false;
            EyeCon_Controll.Gazemouse_is_running = false;
        }

    }

    /// <summary>
    /// Empty blocks from leading, trailing or doubled separators are skipped: "#a@b##c@d#" gives
    /// only "a@b" and "c@d".
    /// </summary>
    void TobiiDataSepManage(string msg){
        var blocks = msg.Split (blockSepChar);
        for (int i = 0; i < blocks.Length; i++) {
            if (blocks [i].Length != 0) {
                TobiiDataManage (blocks [i]);
            }
        }
    }

    void TobiiDataManage(string msg){
        var words = msg.Split (wordSepChar);
        // words[1] names the record kind and words[0] is not read; a block with no '@' throws
        // IndexOutOfRangeException here. Only EyeToScreen records change state, and the other
        // kinds are matched and ignored.
        switch (words [1]) {
        case "EyePos":
            break;

        case "HeadPos":
            break;

        case "HeadRot":
            break;

        case "EyeToScreen":
            EyeToScreen ets = new EyeToScreen ("",words[2],words[3]);
            Debug.Log (words [2] + ":" + words [3]);
            Eyes_X = ets.eyeX;
            Eyes_Y = ets.eyeY;
            break;
        }
    }

    /// <summary>
    /// Holds both eyes' validity strings and positions from one record; the numbers are parsed with
    /// the current culture's number format, and float.Parse throws on text that is not a number.
    /// </summary>
    class EyePosData {
        public string timeStamp { get; private set; }
        public string eyeValidityLeft { get; private set; }
        public string eyeValidityRight { get; private set; }
        public float leftEyePosX { get; private set; }
        public float leftEyePosY { get; private set; }
        public float leftEyePosZ { get; private set; }
        public float rightEyePosX { get; private set; }
        public float rightEyePosY { get; private set; }
        public float rightEyePosZ { get; private set; }

        public EyePosData (string timeStamp, string lv, string rv, string lx,
            string ly, string lz, string rx, string ry, string rz) {
            this.timeStamp = timeStamp;
            this.eyeValidityLeft = lv;
            this.eyeValidityRight = rv;
            this.leftEyePosX = float.Parse (lx);
            this.leftEyePosY = float.Parse (ly);
            this.leftEyePosZ = float.Parse (lz);
            this.rightEyePosX = float.Parse (rx);
            this.rightEyePosY = float.Parse (ry);
            this.rightEyePosZ = float.Parse (rz);
        }
    }

    /// <summary>
    /// Head position record, parsed under the same rules as EyePosData.
    /// </summary>
    class HeadPosData {
        public string timeStamp { get; private set; }
        public string headValidity { get; private set; }
        public float headPosX { get; private set; }
        public float headPosY { get; private set; }
        public float headPosZ { get; private set; }

        public HeadPosData (string timeStamp, string hv, string x, string y, string z) {
            this.timeStamp = timeStamp;
            this.headValidity = hv;
            this.headPosX = float.Parse (x);
            this.headPosY = float.Parse (y);
            this.headPosZ = float.Parse (z);
        }
    }

    /// <summary>
    /// Head rotation record with one validity string per axis, parsed under the same rules.
    /// </summary>
    class HeadRotData {
        public string timeStamp { get; private set; }
        public string headValidityX { get; private set; }
        public string headValidityY { get; private set; }
        public string headValidityZ { get; private set; }
        public float headRotX { get; private set; }
        public float headRotY { get; private set; }
        public float headRotZ { get; private set; }

        public HeadRotData (string timeStamp, string hvx, string hvy, string hvz,
            string x, string y, string z) {
            this.timeStamp = timeStamp;
            this.headValidityX = hvx;
            this.headValidityY = hvy;
            this.headValidityZ = hvz;
            this.headRotX = float.Parse (x);
            this.headRotY = float.Parse (y);
            this.headRotZ = float.Parse (z);
        }
    }

    /// <summary>
    /// One gaze point on screen, stored as whole pixel values in floats; non-numeric text throws
    /// FormatException.
    /// </summary>
    class EyeToScreen {
        public string smoothingTimeStamp { get; private set; }
        public float eyeX { get; private set; }
        public float eyeY { get; private set; }

        public EyeToScreen (string smoothingTimeStamp, string x, string y) {
            this.smoothingTimeStamp = smoothingTimeStamp;
            // The fraction is dropped: "812.7" gives 812, whatever the machine's decimal separator.
            this.eyeX = (int) float.Parse (x, CultureInfo.InvariantCulture);           //最近処理高速化のためfloat -> intに
            // Counting y from the bottom: with screen_height 1080, an input of 300.2 gives 1080 -
            // 300 = 780.
            this.eyeY = screen_height - (int) float.Parse (y, CultureInfo.InvariantCulture);
        }
        public Vector2 EyeToV2 () {
            return new Vector2 (eyeX, eyeY);
        }
    }

    /// <summary>
    /// Enumerates the top-level windows of the calling thread and keeps the first; returns
    /// IntPtr.Zero when the thread owns none.
    /// </summary>
    static IntPtr GetWindowHandle () {
        IntPtr returnHwnd = IntPtr.Zero;

        // コールバック関数を登録
        EnumThreadWindows (GetCurrentThreadId (), (hWnd, lParam) => {
            // 見つかったウィンドウハンドルを返り値にセット
            if (returnHwnd == IntPtr.Zero) {
                returnHwnd = hWnd;
            }
            // 列挙処理を行う関数は bool を返す
            return true;
        }, IntPtr.Zero);

        return returnHwnd;
    }
    void GetUnityWindowHandle () {
        unityWindowHandle = GetWindowHandle ();
    }
    /// <summary>
    /// Called from OutputHandler on the output thread.
    /// </summary>
    void SetUnityWindowHandle () {
        SetForegroundWindow (unityWindowHandle);
    }
}
