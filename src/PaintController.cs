/*
 * Erases a black cover over the scratch image as the mouse drags across it. Start needs
 * GetTargetTexture to have run first: it builds an all-black texture sized from the target's
 * aspect ratio and copies it into an editable draw texture. Each frame Update raycasts the mouse
 * onto the object, erases circles through DrawLine and Draw, and uploads the edited buffer.
 * PixelCountSlider gets the starting pixel count from here and calls back into
 * Pass_Hight_Value_Parcent and Clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaintController : MonoBehaviour
{
    Texture2D mainTexture;
    Texture2D drawTexture;
    Texture2D blackTexture;
    /// <summary>
    /// buffer and pixels hold the same colours indexed x + width*y; Draw edits both, Update uploads
    /// buffer, and pixels is checked to skip already erased pixels.
    /// </summary>
    Color[] buffer;
    Color[,] originColor;
    Color[] pixels;
    int count;

    int textureWidth;
    int textureHeight;

    Material _material;
    Material blackMateral;

    bool touching;
    Vector2 prevPoint;

    public Texture2D TargetTexture;
    public Camera MainCamera;

    Vector3 PlaneSize;

    [SerializeField] AudioSource Audio_Cheers;

    const float MAGNIFICATION = 0.8f;
    const int MAXPIXEL = 800;

    int brushSize;
    int blackTextureWidth;
    int blackTextureHeight;
    float saveValue;
    float savebrushSize;
    int layerMask = 1 << 2;

    Color halfClear;

    [SerializeField] ParticleSystem[] particles = new ParticleSystem[2];
    void Start()
    {
        _material = GetComponent<Renderer>().material;

        transform.localScale = PlaneSize;

        // The longer side becomes 800 pixels and the other keeps the ratio, e.g. a 1600x900 target
        // gives 800x450, and a square one gives 800x800.
        if (TargetTexture.width > TargetTexture.height)
        {
            blackTextureWidth = MAXPIXEL;
            blackTextureHeight = (int)(MAXPIXEL * ((float)TargetTexture.height / TargetTexture.width));
        }
        else if (TargetTexture.width < TargetTexture.height)
        {
            blackTextureHeight = MAXPIXEL;

            blackTextureWidth = (int)(MAXPIXEL * ((float)TargetTexture.width / TargetTexture.height));
        }
        else
        {
            blackTextureHeight = MAXPIXEL;
            blackTextureWidth = MAXPIXEL;
        }

#region 黒いテクスチャの生成
        blackTexture = new Texture2D(blackTextureWidth, blackTextureHeight, TextureFormat.RGBA32, false);
        Color blackColor = new Color(0, 0, 0, 1);
        for (int y = 0; y < blackTexture.height; y++)
        {
            for (int x = 0; x < blackTexture.width; x++)
            {
                blackTexture.SetPixel(x, y, blackColor);
            }
        }
        blackTexture.Apply();

        _material.mainTexture = blackTexture;

#endregion

        // 利用する Material からメインテクスチャを取得
        // ※ Unity の仕様で Material を取得して色を変更すると複製される.また,複製した Material は明示的に Destroy しなければならない
        mainTexture = (Texture2D)GetComponent<Renderer>().material.mainTexture;

        // ピクセル情報のみ取得
        pixels = mainTexture.GetPixels();
        count = 0;
        // The material's texture is the black texture just assigned, so buffer starts fully opaque
        // black.
        buffer = new Color[pixels.Length];
        originColor = new Color[mainTexture.width, mainTexture.height];
        pixels.CopyTo(buffer, 0);

        textureWidth = mainTexture.width;
        textureHeight = mainTexture.height;

        halfClear = new Color(0f, 0f, 0f, .5f);


        #region 新しくドローの生成

        // DrawTexture の初期化
        drawTexture = new Texture2D(mainTexture.width, mainTexture.height, TextureFormat.ARGB32, false);
        drawTexture.filterMode = FilterMode.Point;
        drawTexture.SetPixels(buffer);
        drawTexture.Apply();

        // DrawTexture を Surface にセット
        _material.mainTexture = drawTexture;
        #endregion

        // Gives the progress slider the total pixel count, e.g. 800x450 = 360000.
        GameObject.Find("Canvas/PixelCountSlider").GetComponent<PixelCountSlider>().NumberOfBlackPixel(pixels.Length);

        // The base brush radius is a twentieth of the height, by integer division: a height of 450
        // gives 22.
        savebrushSize = blackTexture.height / 20;
        brushSize = (int)savebrushSize;

        Debug.Log("BrushSize: " + brushSize.ToString());

        // The starting radius ignores the multiplier; Update applies it only once the multiplier
        // differs from this saved value.
        saveValue = ScratchModeManager.BrushSizeMagnification;

        Debug.Log("半径: " + Mathf.Pow(brushSize, 2).ToString());
    }

    /// <summary>
    /// 指定の位置を直線で消していく
    /// </summary>
    public void DrawLine(Vector2 p, Vector2 q)
    {
        //10分割の線を引く
        int n_Division = 10;
        // Samples 11 points from p to q inclusive so fast drags leave a continuous line.
        for (int j = 0; j < n_Division + 1; j++)
        {
            //クリックの瞬間はp==q==点なので、滲んで見える
            Vector2 P = Vector2.Lerp(p, q, j * (1.0f / n_Division));
            Draw(P);
        }
    }

    /// <summary>
    /// 指定の位置を消していく
    /// </summary>
    public void Draw(Vector2 p)
    {
        // Truncates the centre to whole pixels; the loops then cover a square one pixel wider than
        // the radius, clamped to the texture.
        p.x = (int)p.x;
        p.y = (int)p.y;

        // clalamp関数では書き換えた範囲の左端と右端を最小値と最大値で取得
        for (int x = Mathf.Max(0, (int)(p.x - brushSize - 1)); x < Mathf.Min(drawTexture.width, (int)(p.x + brushSize + 1)); x++)
        {
            // 距離が半径以下のところを白(消している表現)にしていく
            // yはheight分だけ消していくので二重ループ
            for (int y = Mathf.Max(0, (int)(p.y - brushSize - 1)); y < Mathf.Min(drawTexture.height, (int)(p.y + brushSize + 1)); y++)
            {
                // A pixel is erased only when it is strictly inside the radius and not already
                // clear; for radius 22 the squared distance must be below 484.
                if ((Mathf.Pow(p.x - x, 2) + Mathf.Pow(p.y - y, 2) < Mathf.Pow(brushSize, 2)) && pixels[x + drawTexture.width * y] != Color.clear)
                {
                    buffer.SetValue(Color.clear, x + drawTexture.width * y);
                    pixels[x + drawTexture.width * y] = Color.clear;

                    // With anti-aliasing, pixels with a squared distance above r²-30 (over 454 for
                    // radius 22) get half alpha instead. They are not Color.clear, so a later
                    // stroke can still erase them fully.
                    if (ScratchModeManager.antiAliasing == true && Mathf.Pow(p.x - x, 2) + Mathf.Pow(p.y - y, 2) > Mathf.Pow(brushSize, 2) - 30)
                    {
                        buffer.SetValue(halfClear, x + drawTexture.width * y);
                        pixels[x + drawTexture.width * y] = halfClear;
                    }
                }
            }
        }
    }

    void Update()
    {
        // Nothing is erased before the countdown enables scratching, after clear or stop, or while
        // paused with time scale 0.
        if (ScratchModeManager.ScratchFlag == true && Time.timeScale == 1)
        {
            // マウス操作で Draw() を呼び出す
            RaycastHit hit;
            if (Physics.Raycast(MainCamera.ScreenPointToRay(Input.mousePosition), out hit, 100, layerMask))
            {
                // textureCoord is 0 to 1 UV space, so (0.5, 0.25) on 800x450 gives pixel (400,
                // 112.5).
                Vector2 p = new Vector2(hit.textureCoord.x * drawTexture.width, hit.textureCoord.y * drawTexture.height);

                // touching is set only by a hit on the previous frame, so a stroke that leaves the
                // object and comes back starts a new dot.
                if (touching)
                {
                    // 1つ前のフレームでドラッグが開始されていて、今のフレームでもタッチしている場合は
                    // 1つ前の座標と現在の座標を直線で結ぶ
                    DrawLine(prevPoint, p);
                }
                else
                {
                    // 1つ前のフレームでドラッグが開始されておらず、新たにタッチした場合は描画された位置をそのまま描画する
                    Draw(p);
                }


                // 次のフレームのために1つ前の位置情報を保存しておく
                prevPoint = p;

                // ドラッグ中だよ！
                touching = true;
            }
            else
            {
                // タッチしていないのでドラッグを終了する
                touching = false;
            }

            // SetPixels() した後に毎回 Apply() を呼び出さないと全く反映されない
            drawTexture.SetPixels(buffer);
            drawTexture.Apply();

            gameObject.GetComponent<Renderer>().material.mainTexture = drawTexture;
        }

        // Runs even while scratching is off; e.g. base 22 with multiplier 1.5 gives 33.
        if (ScratchModeManager.BrushSizeMagnification != saveValue)
        {
            brushSize = (int)(savebrushSize * ScratchModeManager.BrushSizeMagnification);
            saveValue = ScratchModeManager.BrushSizeMagnification;
        }
    }

    public void GetTargetTexture(Texture2D texture, Vector3 size)
    {
        TargetTexture = texture;
        PlaneSize = size;
    }

    /// <summary>
    /// Plays the cheer and every particle system once; PixelCountSlider calls this when 90% is
    /// erased.
    /// </summary>
    public void Pass_Hight_Value_Parcent()
    {
        Audio_Cheers.Play();

        for(int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }
    }

    /// <summary>
    /// Called once at full clear; plays the celebration and stops heat map creation in the
    /// GazeView.
    /// </summary>
    public void Clear()
    {
        StartCoroutine(Play_Clear_Effect());

        FindObjectOfType<GazeView>().HeatMapCrateing(false);
    }

    IEnumerator Play_Clear_Effect()
    {
        Audio_Cheers.Play();
        // Three bursts of every particle system, 0.1 seconds apart, after one cheer.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < particles.Length; j++)
            {
                particles[j].Play();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
