using System.IO;
using UnityEngine;
using UnityEngine.UI;

//ヒートマップ画像を表示するためのスクリプト
public class HeatMap : MonoBehaviour
{
    public static bool HeatMap_Image_Enabled;
    private int flg;
    //ヒートマップを表示するイメージ
    public GameObject HeatMap_Image;
    //ヒートマップ表示のための画像データのパスリスト
    string[] image_Path;
    string path;
    WWW www;
    Texture2D texture;
    //表示するキャンバスのサイズ
    float canvas_Width;
    float canvas_Height;
    public GameObject Image_Canvas;
    public GameObject Canvas;

    void Start()
    {
        //使用画像リスト初期化
        image_Path = Directory.GetFiles(Application.dataPath + "/../YOUR_RECORD/", GazeView.playDate + "_HM.png");
        // The image is later sized to this canvas, and the sprite rectangle uses the same width
        // and height, so the texture must be at least that large.
        canvas_Width = Image_Canvas.GetComponent<RectTransform>().sizeDelta.x;
        canvas_Height = Image_Canvas.GetComponent<RectTransform>().sizeDelta.y;
        HeatMap_Image_Enabled = false;
        // 画像ファイルの読み込み
        path = "file://" + image_Path[0];
        // Until the request is done its texture is only a placeholder, so Update takes it once isDone.
        www = new WWW(path);
        // The image stays hidden until Update has assigned the sprite.
        HeatMap_Image.SetActive(false);
    }

    void Update()
    {
        // flg makes this block run once, on the first Update after the file has been read.
        if (flg == 0 && www.isDone)
        {
            texture = www.texture;
            // 表示する画像を変更
            HeatMap_Image.GetComponent<RectTransform>().sizeDelta = new Vector2(canvas_Width, canvas_Height);
            HeatMap_Image.SetActive(true);
            Canvas.SetActive(false);
            Canvas.SetActive(true);
            // キャンバスサイズのスプライトを作成し、表示
            Sprite Made_image = Sprite.Create(texture, new Rect(0, 0, canvas_Width, canvas_Height), Vector2.zero);
            HeatMap_Image.GetComponent<Image>().sprite = Made_image;
            flg = 1;
        }
    }

}
