/*
 * Edits the saved colour with three sliders and shows a preview swatch. Start copies the shared
 * colour from DontDestroyObject into local fields and paints tg_1 with it. Each frame, Update
 * compares each slider with its local copy. On a change it writes the new value into
 * DontDestroyObject and Coll_Bullet_to_Target, saves it through SaveGame and repaints the swatch.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

public class Color_Slider_Value : MonoBehaviour
{
    public Slider R_Slider;
    public Slider G_Slider;
    public Slider B_Slider;

    /// <summary>
    /// Last applied channel values. A slider counts as changed only while its value differs from
    /// these.
    /// </summary>
    float r_color;
    float g_color;
    float b_color;

    [SerializeField] Image tg_1;

    // Start is called before the first frame update
    void Start()
    {
        //色のscript内状態変数に保存する色をロード（初期値として登録しておく）
        r_color = DontDestroyObject.Material_Color_R;
        g_color = DontDestroyObject.Material_Color_G;
        b_color = DontDestroyObject.Material_Color_B;

        //ロードした色を確認用の画像に反映
        tg_1.color = new Color(r_color, g_color, b_color);
    }

    // Update is called once per frame
    void Update()
    {
        //color_Rの値とslider1の値が異なっていたら
        if (R_Slider.value != r_color)
        {
            //スライダーの値(0～1)を保存して反映
            DontDestroyObject.Material_Color_R = R_Slider.value;
            // Because of the else-if chain, only one channel is handled per frame: if R and G
            // change in the same frame, G is applied and saved on the next frame.
            SaveGame.Save<float>(DontDestroyObject.Key_Color_R, DontDestroyObject.Material_Color_R);
            Coll_Bullet_to_Target.color_R = R_Slider.value;

            //modelの色とslider1の色を同じにしておく
            r_color = R_Slider.value;

            //確認したいように画像に反映
            tg_1.color = new Color(r_color, g_color, b_color);

        }
        //color_Gの値とslider1の値が異なっていたら
        else if (G_Slider.value != g_color)
        {
            //スライダーの値(0～1)を保存して反映
            DontDestroyObject.Material_Color_G = G_Slider.value;
            SaveGame.Save<float>(DontDestroyObject.Key_Color_G, DontDestroyObject.Material_Color_G);
            Coll_Bullet_to_Target.color_G = G_Slider.value;

            //modelの色とslider1の色を同じにしておく
            g_color = G_Slider.value;

            //確認したいように画像に反映
            tg_1.color = new Color(r_color, g_color, b_color);
        }
        //color_Bの値とslider1の値が異なっていたら
        else if (B_Slider.value != b_color)
        {
            //スライダーの値(0～1)を保存して反映
            DontDestroyObject.Material_Color_B = B_Slider.value;
            SaveGame.Save<float>(DontDestroyObject.Key_Color_B, DontDestroyObject.Material_Color_B);
            Coll_Bullet_to_Target.color_B = B_Slider.value;

            //modelの色とslider1の色を同じにしておく
            b_color = B_Slider.value;

            //確認したいように画像に反映
            tg_1.color = new Color(r_color, g_color, b_color);
        }
    }
}
