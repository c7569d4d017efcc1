/*
 * Records the mouse position as gaze samples to a CSV file during play, then turns each finished
 * recording into heat map images. Start_OutputFile writes a seven-line header and sets Is_Output,
 * after which each FixedUpdate appends a time,x,y row. Stop_OutputFile clears the flag, reads the
 * rows back and builds the images. A screenshot is scheduled while none has been taken yet, and it
 * is later blended with the heat map. Each finished recording is added to the list handed to
 * GazeViewUI.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System;
using System.Globalization;
using Object = UnityEngine.Object;

public class GazeView_Asteroid : UnityEngine.MonoBehaviour
{
    private string this_DateFilePath;
    private bool Is_Output;
    private float delta_Time;
    private List<string> list_DateFilePath = new List<string>();
    private List<HeatMapClass> list_HeatMap = new List<HeatMapClass>();

    private string ScreenShotImagePath = "";
    private void FixedUpdate()
    {
        if(Is_Output)
        {
            Write_Output();
        }
    }

    /// <summary>
    /// ファイル出力中
    /// </summary>
    private void Write_Output()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the time column grows
        // by one fixed step per row, e.g. 50 rows per second with a 0.02 s step.
        delta_Time += UnityEngine.Time.deltaTime;
        // The file is opened in append mode and closed again for every sample, so the rows stay on
        // disk if the run ends early. Numbers are written with a dot on every machine, so a decimal
        // comma never splits a field.
        using (StreamWriter sw = new StreamWriter(this_DateFilePath, true))
        {
            sw.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", delta_Time, UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y));
        }
    }

    private UnityEngine.Vector2[] Get_GazePoints(string readfile)
    {
        var list = new List<UnityEngine.Vector2>();

        int headercount = 7;
        int count = 0;

        using (StreamReader sr = new StreamReader(readfile))
        {
            while (sr.Peek() >= 0)
            {
                string line = sr.ReadLine();

                count++;

                if (count > headercount)
                {
                    string[] values = line.Split(',');

                    // 配列valuesから、positionを取得しList追加
                    list.Add(new UnityEngine.Vector2( float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture)));
                }
            }
        }
        return list.ToArray();
    }

    public string FolderName { private get; set; }
    public void Start_OutputFile(string file_path , EnemyColor enemyColor)
    {
        this_DateFilePath = file_path;
        list_DateFilePath.Add(file_path);

        string date = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");

        // スクリーンショットの取得
        if (ScreenShotImagePath == "") StartCoroutine(Acync_TakeScreenShot(Path.GetDirectoryName(this_DateFilePath)));

        // The file is opened in append mode, so the header goes after any content already in the
        // file.
        using (StreamWriter sw = new StreamWriter(file_path, true))
        {
            sw.WriteLine("#Date");
            // 日付の書き込み
            sw.WriteLine(date);
            sw.WriteLine("#Color");
            // 敵の色データの書き込み
            sw.WriteLine(enemyColor.Color_Name);
            sw.WriteLine("#Screen_X,Screen_Y");
            sw.WriteLine(string.Format("{0},{1}", UnityEngine.Screen.width, UnityEngine.Screen.height));
            sw.WriteLine("#GameTime,Gaze_X,Gaze_Y");
        }

        // The clock is reset here, so the first row's time is one fixed step rather than zero.
        delta_Time = 0f;
        Is_Output = true;
    }

    /// <summary>
    /// 出力を終了
    /// </summary>
    public void Stop_OutputFile()
    {
        Is_Output = false;
        var pointers = Get_GazePoints(this_DateFilePath);
        // Width and height are read again at stop time rather than taken from the header, so the
        // images use the current screen size.
        Create_HeatMap(pointers, new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height), FolderName, Path.GetFileNameWithoutExtension(this_DateFilePath));
        this_DateFilePath = string.Empty;
        delta_Time = 0f;
    }

    private System.Collections.IEnumerator Acync_TakeScreenShot(string folder_path)
    {
        // The capture happens one second after scheduling and is written into the data file's
        // folder as Screenshot.png.
        yield return new UnityEngine.WaitForSeconds(1f);
        ScreenShotImagePath = folder_path + "/Screenshot.png";
        UnityEngine.ScreenCapture.CaptureScreenshot(ScreenShotImagePath);
    }

    private void Create_HeatMap(UnityEngine.Vector2[] gaze_points, UnityEngine.Vector2 resolution, string folder_name, string file_name)
    {
        int PointDataN = gaze_points.Length;

        int[,] PointData = new int[gaze_points.Length, 2];
        for (int i = 0; i < gaze_points.Length; i++)
        {
            // Casting to int truncates, e.g. (123.7, 456.2) becomes (123, 456).
            PointData[i, 0] = (int)gaze_points[i].x;
            PointData[i, 1] = (int)gaze_points[i].y;
        }
        int[] ImageSize = new int[] { (int)resolution.x, (int)resolution.y };

        var calc_circle = new HeatMap_Calc.Calc_Class();

        // 円上に配置
        calc_circle.Calc(PointData, ImageSize, PointDataN, 30, true, false, false, folder_name + "/" + file_name, "");

        // 視線の軌跡
        calc_circle.Calc(PointData, ImageSize, PointDataN, 30, false, true, false, folder_name + "/" + file_name, "");

        // 合わせて作成
        calc_circle.Calc(PointData, ImageSize, PointDataN, 30, false, false, true, folder_name + "/" + file_name, "");

        // The record handed to GazeViewUI points into YOUR_RECORD/folder_name beside the data
        // folder, using _HM.png and _Line.png suffixes for the two images.
        string date_file_path = UnityEngine.Application.dataPath + "/../YOUR_RECORD/" + folder_name + "/" + file_name + ".csv";
        string hm_file_path = UnityEngine.Application.dataPath + "/../YOUR_RECORD/" + folder_name + "/" + file_name + "_HM.png";
        string line_file_path = UnityEngine.Application.dataPath + "/../YOUR_RECORD/" + folder_name + "/" + file_name + "_Line.png";

        list_HeatMap.Add(new HeatMapClass(date_file_path, hm_file_path, line_file_path));
        // The whole list is copied each time, so GazeViewUI can page through every recording made
        // so far by this instance.
        Object.FindObjectOfType<GazeViewUI>().heatMapClasses = list_HeatMap.ToArray();

        // Both files must already exist on disk here: the screenshot set by the coroutine and the
        // image at hm_file_path.
        Bitmap ss_base = new System.Drawing.Bitmap(ScreenShotImagePath);
        Bitmap hm_base = new System.Drawing.Bitmap(hm_file_path);
        Conbine_Image(new Bitmap[] { ss_base, hm_base }, UnityEngine.Application.dataPath + "/../YOUR_RECORD/" + folder_name + "/" + file_name + ".png");
    }

    private void Conbine_Image(Bitmap[] base_images, string save_path)
    {
        // 1番目の画像サイズで新規Image作成
        Bitmap newImage = new Bitmap(base_images[0]);

        Graphics g = Graphics.FromImage(newImage);

        // Later images are drawn over the first at the origin at their own size, so the heat map
        // is layered on the screenshot. The result keeps the first image's size.
        for (int i = 1; i < base_images.Length; i++)
        {
            Bitmap image = base_images[i];
            // newImageにbaseImageを描画
            g.DrawImage(image, 0, 0, image.Width, image.Height);
        }

        // g破棄
        g.Dispose();
        // 各画像を破棄
        foreach (Bitmap img in base_images)
        {
            img.Dispose();
        }

        //合成した画像を保存
        newImage.Save(save_path);
        //合成した画像を破棄
        newImage.Dispose();
    }
}
