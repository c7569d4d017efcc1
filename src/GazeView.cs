/*
 * Logs the mouse pointer as gaze samples and turns them into heat-map images. Every FixedUpdate
 * appends the pointer position and elapsed time to parallel lists until HeatMap_Enabled is raised,
 * for example through HeatMapCrateing. On the next fixed step sampling stops, CreateHeatMap
 * snapshots the samples and runs HeatMap_Calc on a worker thread, and EyeLog appends the settings
 * and samples to a CSV named after playDate. When the worker sets heatmap_flag, FixedUpdate loads
 * the PNGs named after playDate from YOUR_RECORD and shows them on the canvases; Reset clears the
 * samples and resumes sampling.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Threading;
using System.Text;
using HeatMap_Calc;
using System.Globalization;


public class GazeView : MonoBehaviour
{
    //視線座標のリスト
    public static List<float> Eyepos_x = null;
    public static List<float> Eyepos_y = null;
    //ゲームタイムのリスト
    List<float> GameTime = new List<float>();
    /// <summary>
    /// Elapsed time per sample; inside FixedUpdate Time.deltaTime returns the fixed step, so with
    /// the default 0.02 s the tenth sample reads 0.2.
    /// </summary>
    private float timer;
    //保存する画像のファイル名
    private string filename;
    //保存するcsvファイルの名前
    private string fileDate;
    int time;
    bool read_flag;
    //マルチスレッド処理用
    Thread thread;
    public GameObject Canvas;
    //視線データ数
    int count = 0;
    /// <summary>
    /// Index of the newest sample: set before count is incremented, so after three samples it is 2;
    /// EyeLog loops up to and including it.
    /// </summary>
    int countend;
    //視線データ停止のカウント用
    int countstop;
    string gamestarttime;
    public Texture2D pointTexture;

    public GameObject image_canvas;

    public GameObject Line_canvas;
    //ヒートマップを使用するかどうか
    public static bool HeatMap_Enabled;
    /// <summary>
    /// Counts PanelMode CSV blocks written and picks which stage time goes into the next one; Reset
    /// does not clear it, so it carries across stages.
    /// </summary>
    private int counter = 0;

    public bool createPrimitive;
    public Camera camera;
    private Vector3[] positionArray;
    //ヒートマップ計算用の座標、解像度、データ数
    private int[,] pos_calc;
    private int[] resolution;
    private int datacount;
    //視線データCSVファイル名
    public static string playDate;
    public static string UseImageName_str;
    private int i;

    //マルチスレッド実行用関数
    void CreateHeatMap()
    {
        // Copies the samples into plain arrays so the worker thread never reads the lists; the int
        // cast truncates, so 123.7 becomes 123.
        datacount = Eyepos_x.Count;
        pos_calc = new int[Eyepos_x.Count, 2];
        resolution = new int[2];
        resolution[0] = Screen.width;
        resolution[1] = Screen.height;
        for (i = 0; i < Eyepos_x.Count; i++)
        {
            pos_calc[i, 0] = (int)Eyepos_x[i];
            pos_calc[i, 1] = (int)Eyepos_y[i];
        }
        //タスクの生成と実行
        thread = new Thread(ThreadWork);
        thread.Start();
    }

    // 動作 マルチスレッドで動作する処理。
    void ThreadWork()
    {
        //ヒートマップ画像作成
        HeatMap_Calc.Calc_Class calc_Class = new HeatMap_Calc.Calc_Class();
        // One thirtieth of the screen height, e.g. 1080 gives 36; it is only logged, while Calc
        // receives the literal 30.
        int r_pix = (int)(resolution[1] / 30f);
        Debug.Log("radius: " + r_pix.ToString());
        //盛り上がり部分の計算を行う
        calc_Class.Calc(pos_calc, resolution, datacount, 30, true, false, false, playDate, "");
        calc_Class.Calc(pos_calc, resolution, datacount, 30, false, true, false, playDate, "");
        calc_Class.Calc(pos_calc, resolution, datacount, 30, false, false, true, playDate, "");

        //計算完了
        heatmap_flag = 1;
    }

    // 画像読み込み
    public static Texture2D ReadPng(string path)
    {
        // Reads the whole file, then the width and height from bytes 16 to 23, where the PNG IHDR
        // chunk stores them as big-endian 32-bit values.
        byte[] readBinary = ReadPngFile(path);

        int pos = 16; // 16バイトから開始

        int width = 0;
        for (int i = 0; i < 4; i++)
        {
            // Big-endian accumulation: bytes 00 00 07 80 give ((0*256+0)*256+7)*256+128 = 1920.
            width = width * 256 + readBinary[pos++];
        }
        int height = 0;
        for (int i = 0; i < 4; i++)
        {
            height = height * 256 + readBinary[pos++];
        }

        // テクスチャを生成
        Texture2D texture = new Texture2D(width, height);
        // LoadImage sizes the texture to the decoded image, so the width and height read above
        // only set the initial size.
        texture.LoadImage(readBinary); // テクスチャをpngにする
        return texture;
    }

    //　画像読み込み
    static byte[] ReadPngFile(string path)
    {
        // FileMode.Open throws if the file does not exist, so the PNG must be written before this
        // is called.
        BinaryReader bin = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read));
        //ファイルを開く
        byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);

        //ストリームを閉じる
        bin.Close();
        return values;
    }

    //カメラ撮影した画像のテクスチャーを作成
    static Texture ReadTexture(string path, int width, int height)
    {
        //カメラ撮影した画像を読み込む
        byte[] bytes = ReadPngFile(path);

        //指定サイズでテクスチャーを作成
        Texture2D texture = new Texture2D(width, height);
        texture.LoadImage(bytes);
        return texture;
    }

    void Start()
    {
        //ヒートマップを背景画像の中央に表示
        image_canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        Line_canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        //視線データCSVファイル名
        playDate = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        heatmap_flag = 0;
        count = 0;
        timer = 0;
        //視線データ停止のカウント用
        countstop = 0;
        counter = 0;

        gamestarttime = DateTime.Now.ToString("yyyyMMddHHmmss");
        Eyepos_x = new List<float>();
        Eyepos_y = new List<float>();
        // Canvasを見つける
        Canvas = GameObject.Find("Canvas");
        // Static flag, so it is cleared here in case it was left raised from a previous scene.
        HeatMap_Enabled = false;
        image_canvas.SetActive(false);
    }

    int heatmap_flag;
    /// <summary>
    /// Sampling runs first in each step, so the step that sees HeatMap_Enabled still records one
    /// last sample before CreateHeatMap snapshots the lists.
    /// </summary>
    void FixedUpdate()
    {
        if (countstop == 0)
        {
            timer += Time.deltaTime;
            countend = count;
            GameTime.Add(timer);
            //データを取得し続ける。
            Eyepos_x.Add(Input.mousePosition.x);
            Eyepos_y.Add(Input.mousePosition.y);
            count++;
        }
        //ゲームシーン終了時
        if (HeatMap_Enabled)
        {
            //ヒートマップ計算用視線リストの座標を検査する
            if (countstop == 0)
            {
                // CreateHeatMap must run before EyeLog, which reads resolution and datacount set
                // there; countstop = 1 then stops sampling and keeps this block from starting
                // another thread.
                CreateHeatMap();
                EyeLog();
                read_flag = true;
                countstop = 1;
            }
            //ヒートマップ作成が終わった時と直後にイメージキャンバスに視線画像を表示する
            if (heatmap_flag == 1)
            {
                //取得したヒートマップ画像をゲームオブジェクトに添付する
                // 画像ファイルの読み込み
                var t2d = ReadPng(Application.dataPath + "/../YOUR_RECORD/" + playDate + "_HM.png");
                image_canvas.SetActive(true);

                // 表示する画像を変更
                var made_image = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
                image_canvas.GetComponent<Image>().sprite = made_image;

                // The line image is only loaded in the scene named 2DModeScene; other scenes show
                // just the heat map.
                if ((SceneManager.GetActiveScene().name == "2DModeScene"))
                {
                    var t2d2 = ReadPng(Application.dataPath + "/../YOUR_RECORD/" + playDate + "_Line.png");
                    Line_canvas.SetActive(true);

                    // 表示する画像を変更
                    var made_image2 = Sprite.Create(t2d2, new Rect(0, 0, t2d2.width, t2d2.height), Vector2.zero);
                    Line_canvas.GetComponent<Image>().sprite = made_image2;
                }

                // Clearing both flags ends the display; sampling stays stopped because countstop
                // is still 1 until Reset.
                heatmap_flag = 0;
                HeatMap_Enabled = false;
            }
        }
    }

    //リスタートボタン
    public void Restart()
    {
        SceneManager.LoadScene("EasyScene");
    }

    //タイトルボタン
    public void Title()
    {
        SceneManager.LoadScene("TitleScene");
    }

    //ゲーム終了ボタン
    public void End()
    {
        Application.Quit();
    }

    private void OnGUI()
    {
    }

    //視線データのリセット
    public void Reset()
    {
        // Clears the shared sample lists and counters so FixedUpdate resumes sampling from zero;
        // Line_canvas is left as it is, which ResetMethod handles.
        Eyepos_x.Clear();
        Eyepos_y.Clear();
        GameTime.Clear();
        count = 0;
        timer = 0;
        heatmap_flag = 0;
        countstop = 0;
        image_canvas.SetActive(false);
        HeatMap_Enabled = false;
    }

    //視線データの取得を最初から始める
    public void StartMethod()
    {
        Reset();
    }

    //次のステージのために視線データを消し、ヒートマップを隠す
    public void ResetMethod()
    {
        Reset();
        Line_canvas.SetActive(false);
    }

    //ステージ終了時: CSV 保存、ヒートマップ作成と表示を次の FixedUpdate で行う
    //引数に意味はない (呼び出し側はすべて false を渡す)
    public void HeatMapCrateing(bool unused)
    {
        HeatMap_Enabled = true;
    }

    //プレイ履歴のCSV保存
    void EyeLog()
    {
        // フォルダ
        string Folderpath = @"" + Application.dataPath + "/../YOUR_RECORD/";
        // フォルダ(ディレクトリ)が存在しない場合は作成する
        if (!Directory.Exists(Folderpath))
            Directory.CreateDirectory(Folderpath);
        //総移動距離計算
        int total_distance = 0;
        // Sum of straight-line steps between consecutive samples, each truncated to an int: (0,0)
        // to (3,4) adds 5, a step of 1.9 adds 1; zero or one sample leaves 0.
        for (int i = 0; i < Eyepos_x.Count - 1; i++)
        {
            total_distance = total_distance + (int)Mathf.Sqrt(Mathf.Pow(Eyepos_x[i + 1] - Eyepos_x[i], 2) + Mathf.Pow(Eyepos_y[i + 1] - Eyepos_y[i], 2));
        }
        // 出力用のファイルを開く
        Encoding enc = Encoding.GetEncoding("UTF-8");

        // Opened in append mode, so each call within one scene adds another Option, Status and
        // data block to the same file.
        StreamWriter wr =
            new StreamWriter(Application.dataPath + "/../YOUR_RECORD/" + playDate + ".csv", true, enc);

        wr.WriteLine("Option");
        wr.WriteLine("Mode,Time,Color,Player,Target,Bullet,BGM,Image");
        // Mode 0 logs the stage 5 time, mode 1 the stage picked by counter, mode 2 the Scratch
        // total; times are written with no decimals.
        switch (Mode_Drop_Down.Mode)
        {
            case 0:
                wr.Write("CrushMode");
                wr.Write(",");
                wr.Write(DontDestroyObject.Stage_5_Time.ToString("N0"));
                break;
            case 1:
                wr.Write("PanelMode");
                wr.Write(",");

                // Successive PanelMode logs take the Stage_1 to Stage_5 times in turn; from the
                // sixth log on counter is 5 or more and no time is written.
                switch (counter)
                {
                    case 0:
                        wr.Write(DontDestroyObject.Stage_1_Time.ToString("N0"));
                        break;
                    case 1:
                        wr.Write(DontDestroyObject.Stage_2_Time.ToString("N0"));
                        break;
                    case 2:
                        wr.Write(DontDestroyObject.Stage_3_Time.ToString("N0"));
                        break;
                    case 3:
                        wr.Write(DontDestroyObject.Stage_4_Time.ToString("N0"));
                        break;
                    case 4:
                        wr.Write(DontDestroyObject.Stage_5_Time.ToString("N0"));
                        break;
                }
                counter++;
                break;
            case 2:
                wr.Write("Scratch");
                wr.Write(",");
                wr.Write(ScratchModeManager.totalTime.ToString("N0"));
                break;
        }

        wr.Write(",");

        // Numbers go out with a dot on every machine, so no decimal comma splits a field.
        wr.Write("R" + DontDestroyObject.Material_Color_R.ToString(CultureInfo.InvariantCulture) + "G" + DontDestroyObject.Material_Color_G.ToString(CultureInfo.InvariantCulture) + "B" + DontDestroyObject.Material_Color_B.ToString(CultureInfo.InvariantCulture));

        wr.Write(",");

        // Values outside 0 to 3 write nothing, leaving the Player field empty.
        switch (Gun_Type.Gun_Type_Num)
        {
            case 0:
                wr.Write("Gun");
                break;
            case 1:
                wr.Write("KizunaAI");
                break;
            case 2:
                wr.Write("NojaOji");
                break;
            case 3:
                wr.Write("NoGun");
                break;
        }
        wr.Write(",");
        wr.Write(TargetBtn.TargetName);

        wr.Write(",");

        switch (BulletBtn.BulletMode)
        {
            case "Limited":
                wr.Write("Limited");
                break;
            case "Infinity":
                wr.Write("Infinity");
                break;
        }

        wr.Write(",");

        wr.Write(Title_Manager.BGM_Play.ToString());

        wr.Write(",");
        wr.WriteLine(UseImageName_str);
        wr.WriteLine("Status");
        wr.WriteLine("Screen_X,ScreenY,GazeDataCount,Date,TotalDistance");
        wr.WriteLine(resolution[0].ToString() + "," + resolution[1].ToString() + "," + datacount.ToString() + "," + DateTime.Now.ToString("yyyyMMdd HH:mm") + "," + total_distance.ToString());
        wr.WriteLine("GameTime,Gaze_X,Gaze_Y");
        //データを書き込む
        // countend is the index of the last sample, so every sample is written.
        for (int i = 0; i <= countend; i++)
        {
            // f3 fixes three decimals, e.g. 0.02 is written 0.020; the three lists were appended
            // together, so index i lines up across them.
            wr.Write(GameTime[i].ToString("f3", CultureInfo.InvariantCulture));
            wr.Write(",");
            wr.Write(Eyepos_x[i].ToString(CultureInfo.InvariantCulture));
            wr.Write(",");
            wr.Write(Eyepos_y[i].ToString(CultureInfo.InvariantCulture));
            wr.WriteLine("");
        }

        // ファイルを閉じる
        wr.Flush();
        wr.Close();

    }

}
