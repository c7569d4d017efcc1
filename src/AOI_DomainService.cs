/*
 * Reads a gaze log from a CSV file and splits the screen into a 5-by-3 grid of areas. For each
 * area it computes the share of total gaze time spent inside it. That share is turned into a heat
 * color by ColorScaleBCGYR and passed, with the area, to the AOIDisplayController in the scene,
 * which draws one panel per cell. SetUp drives the flow, and ReadFile, Get_AOISec and Count_AllSec
 * are the helpers it calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Globalization;

public class AOI_DomainService : MonoBehaviour
{
    const float height_division = 3;
    const float width_division = 5;

    /// <summary>
    /// AOI分析に必要なデータの設定
    /// </summary>
    /// <param name="heatmap_csv_file">注視履歴ファイルの名前</param>
    public void SetUp(string heatmap_csv_file)
    {
        // If no such component is active in the scene, display is null and the first SetPanel call
        // throws.
        AOIDisplayController display = FindObjectOfType<AOIDisplayController>();

        var listGazeDate = ReadFile(heatmap_csv_file);

        // Cell size in pixels; on a 1920x1080 screen, each cell is 384 by 360.
        float width = Screen.width / width_division;
        float height = Screen.height / height_division;

        // i walks columns along x and j walks rows along y, giving 15 cells in all.
        for (int i = 0; i < width_division; i++)
        {
            for (int j = 0; j < height_division; j++)
            {
                // AOIの領域を決める
                Vector2 aoiStartPoint = new Vector2(width * i, height * j);
                Vector2 aoiEndPoint = new Vector2(width * (i + 1), height * (j + 1));
                AOIErea erea = new AOIErea(aoiStartPoint, aoiEndPoint);

                // AOI内で見た秒数と見た秒数の合計の割合を求める
                float aoiSecond = Get_AOISec(listGazeDate, erea);
                float allSecond = Count_AllSec(listGazeDate);
                // If the log has no data rows, allSecond is 0 and rate is NaN; ColorScale then
                // falls through to its black case, because NaN fails every comparison.
                float rate = aoiSecond / allSecond;

                // 割合により色を割り当てる
                Color color = ColorScaleBCGYR.ColorScale(rate);

                display.SetPanel(erea, color);
            }
        }
    }

    /// <summary>
    /// 注視履歴のファイルから情報を読み込む。
    /// </summary>
    /// <param name="read_file">ファイルパス</param>
    GazeDate[] ReadFile(string read_file)
    {
        List<GazeDate> listGazeDate = new List<GazeDate>();

        using (StreamReader sr = new StreamReader(read_file))
        {
            int headerLine = 7;
            int line = 0;
            float delta_T_old = 0;
            while (sr.Peek() >= 0)
            {
                line++;
                var logline = sr.ReadLine();
                if (line > headerLine)
                {
                    // Each data line needs at least three comma-separated fields; fewer fields
                    // throw an index error, and non-numeric text makes float.Parse throw.
                    var split = logline.Split(',');
                    // Column 0 is a running timestamp, and subtracting the running total gives the
                    // time since the previous sample; stamps 0.5, 0.8 and 1.2 give deltas 0.5, 0.3
                    // and 0.4.
                    float delta_T = float.Parse(split[0], CultureInfo.InvariantCulture) - delta_T_old;
                    // Columns 1 and 2 are the gaze x and y, parsed with the invariant culture so
                    // '.' is the decimal separator on any system locale.
                    Vector2 gaze_Point = new Vector2(float.Parse(split[1], CultureInfo.InvariantCulture), float.Parse(split[2], CultureInfo.InvariantCulture));
                    listGazeDate.Add(new GazeDate(delta_T, gaze_Point));
                    delta_T_old += delta_T;
                }
            }
        }
        return listGazeDate.ToArray();
    }

    /// <summary>
    /// AOI領域内で注視した秒数を返す
    /// </summary>
    float Get_AOISec(GazeDate[] target_gazedates, AOIErea erea)
    {
        float countSecond = 0;
        foreach (GazeDate gazeDate in target_gazedates)
        {
            // Each sample's whole delta is credited to the area holding its point; because bounds
            // are inclusive, a sample on a border is counted in two cells, and the rates can add
            // up to slightly more than 1.
            if (erea.IsInErea(gazeDate.Gaze_Point))
            {
                countSecond += gazeDate.Delta_Time;
            }
        }
        return countSecond;
    }

    /// <summary>
    /// 全ての注視した秒数を返す
    /// </summary>
    float Count_AllSec(GazeDate[] target_gazedates)
    {
        float countSecond = 0;
        foreach (GazeDate gazeDate in target_gazedates)
        {
            countSecond += gazeDate.Delta_Time;
        }
        return countSecond;
    }
}
