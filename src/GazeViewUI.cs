/*
 * Shows recorded gaze results. Open reveals the canvases and displays the first HeatMapClass.
 * While the view is open, the right and left arrow keys step through heatMapClasses without going
 * past either end. Each step loads the heat map and line images from disk, and asks
 * Gravity_Center_Calculation and AOI_DomainService to update for that record.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;

/// <summary>
/// 視線検査中のUI制御を行うクラス
/// </summary>
public class GazeViewUI : MonoBehaviour
{
    HeatMapClass this_HeatMap;
    int this_heatmap_number;
    bool is_Open;

    [SerializeField]
    GameObject hm_Canvas;

    [SerializeField]
    GameObject line_Canvas;

    [SerializeField]
    Canvas UICanvas;

    [SerializeField]
    TextMeshProUGUI text_FileName;

    public HeatMapClass[] heatMapClasses { private get; set; }

    void Update()
    {
        if (!is_Open) return;

        if(Input.GetKeyUp(KeyCode.RightArrow))
        {
            int number = this_heatmap_number + 1;
            // At the last entry, e.g. index 2 of 3, a right-arrow press is ignored instead of
            // wrapping around.
            if (number >= heatMapClasses.Length) return;
            Set_HeatMap(number);
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            int number = this_heatmap_number - 1;
            if (number < 0) return;
            Set_HeatMap(number);
        }
    }

    /// <summary>
    /// UIを開く
    /// </summary>
    public void Open()
    {
        is_Open = true;
        // Open shows the first record, so heatMapClasses must hold at least one entry before it
        // is called.
        Set_HeatMap(0);
        hm_Canvas.GetComponent<Image>().enabled = true;
        line_Canvas.GetComponent<Image>().enabled = true;
        UICanvas.enabled = true;
    }

    /// <summary>
    /// ヒートマップを設定する
    /// </summary>
    /// <param name="number"></param>
    private void Set_HeatMap(int number)
    {
        this_heatmap_number = number;
        this_HeatMap = heatMapClasses[this_heatmap_number];
        // The label shows the data file name without its folder or extension.
        text_FileName.text = Path.GetFileNameWithoutExtension(this_HeatMap.DateFilePath);
        hm_Canvas.GetComponent<Image>().sprite = this_HeatMap.Get_HMSprite();
        line_Canvas.GetComponent<Image>().sprite = this_HeatMap.Get_LineSprite();
        FindObjectOfType<Gravity_Center_Calculation>().Create_GravityCenter(this_HeatMap);
        FindObjectOfType<AOI_DomainService>().SetUp(this_HeatMap.DateFilePath);
    }
}
