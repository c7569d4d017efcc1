/*
 * Drives a scratch run: it times the run, counts the pixels on the black image that are not fully
 * transparent, handles keyboard shortcuts, and shows and saves the clear time. Other components
 * share its static fields: CountDownText and the stop button set ScratchFlag, PixelCountSlider
 * reads BlackPixelCounter and sets ClearFlag, and PaintController reads the brush multiplier and
 * antiAliasing. Awake loads the previous times, Start resets the flags and sets up the stop
 * button, and Update recounts the pixels every frame.
 */
using BayatGames.SaveGameFree;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScratchModeManager : MonoBehaviour
{
    public static bool ClearFlag;
    public static bool ScratchFlag;
    /// <summary>
    /// Number of pixels with non-zero alpha on the black image texture, recomputed every frame.
    /// </summary>
    public static int BlackPixelCounter { get; private set; }
    public static bool antiAliasing;
    public GameObject TitleBtn;
    public GameObject RstBtn;
    public GameObject ExitBtn;
    public GameObject HeatMapToggle;
    public AudioClip ClearBGM;
    AudioSource BGMObject;

    bool btnEnabled;
    float lastTotalTime;
    float lastHighValue_Time;
    public static float totalTime;
    string lastTotalTimeKey;
    string lastHighValueTimeKey;
    public static float BrushSizeMagnification;
    public Text TotalTimeText;
    public Text TimeDifferenceText;
    [SerializeField] Canvas Shortcut_Canvas;
    [SerializeField] TextMeshProUGUI text_Mode;
    [SerializeField] Button button_Stop;
    [SerializeField] AudioSource Button_SE;

    [SerializeField] TextMeshProUGUI text_Time_High_Parcent;
    [SerializeField] TextMeshProUGUI text_Time_Full;
    [SerializeField] TextMeshProUGUI[] texts_Time;

    [SerializeField] Renderer black_Image_Renderer;

    private void Awake()
    {
        lastTotalTimeKey = "LastTotalTime";
        lastHighValueTimeKey = "LastHighValueTime";
        // Missing keys load as 0, so a first run compares against zero.
        lastTotalTime = SaveGame.Load<float>(lastTotalTimeKey, 0);
        lastHighValue_Time = SaveGame.Load<float>(lastHighValueTimeKey, 0);
        totalTime = 0;
    }

    void Start()
    {
        ClearFlag = false;
        btnEnabled = false;
        ScratchFlag = false;
        BGMObject = GameObject.Find("BGM").GetComponent<AudioSource>();
        GazeView GV = FindObjectOfType<GazeView>();

        GV.StartMethod();

        // Stop ends the run without a clear: the menu buttons appear, the heat map toggle hides
        // and scratching stops, while the timer keeps running.
        button_Stop.onClick.AddListener(() =>
        {
            GV.HeatMapCrateing(false);

            TitleBtn.SetActive(true);
            RstBtn.SetActive(true);
            ExitBtn.SetActive(true);
            HeatMapToggle.SetActive(false);
            ScratchFlag = false;
            Button_SE.Play();
        });
    }

    void Update()
    {
        // Counts scaled time, so the countdown is included, and pauses at time scale 0 add
        // nothing.
        if (ClearFlag == false)
        {
            totalTime += Time.deltaTime;
        }

        if (Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.Escape))
        {
            GetComponent<AudioSource>().Play();

            StartCoroutine(Delay());
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            GetComponent<AudioSource>().Play();
            StartCoroutine(Delay2());
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            GetComponent<AudioSource>().Play();
            Cursor.visible = !Cursor.visible;
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            GetComponent<AudioSource>().Play();
            // P switches only between 0 and 1, and the shortcut canvas is shown while paused.
            if (Time.timeScale == 0)
            {
                //ポーズ解除
                Time.timeScale = 1f;
                Shortcut_Canvas.enabled = false;
            }
            else if (Time.timeScale == 1)
            {
                Time.timeScale = 0f;
                Shortcut_Canvas.enabled = true;
            }
        }


        // btnEnabled makes this block run once per clear.
        if (ClearFlag == true && btnEnabled == false)
        {
            TotalTimeText.text = totalTime.ToString("N1") + "s";
            text_Time_Full.text = totalTime.ToString("N1") + "s";

            // e.g. 42.3 s against a saved 40.0 s shows "+2.3s!" in red; a faster run shows a
            // negative difference in blue.
            if (totalTime - lastTotalTime >= 0)
            {
                TimeDifferenceText.text = "+" + (totalTime - lastTotalTime).ToString("N1") + "s!";
                TimeDifferenceText.color = Color.red;
            }
            else
            {
                TimeDifferenceText.text = (totalTime - lastTotalTime).ToString("N1") + "s!";
                TimeDifferenceText.color = Color.blue;
            }

            TitleBtn.SetActive(true);
            RstBtn.SetActive(true);
            ExitBtn.SetActive(true);
            HeatMapToggle.SetActive(false);

            // Overwrites the previous total, so the next run compares against this one.
            SaveGame.Save<float>(lastTotalTimeKey, totalTime);

            if (Title_Manager.BGM_Play)
            {
                BGMObject.clip = ClearBGM;
                BGMObject.Play();
            }

            
            if (btnEnabled == false)
            {
                FindObjectOfType<GazeView>().HeatMapCrateing(false);
            }

            btnEnabled = true;
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            StartCoroutine(BGM_SE_MuteManagement.MuteStateChange());

            Debug.Log("AudioSetting_Canvas.MixerChange()");

        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            GetComponent<AudioSource>().Play();
            FindObjectOfType<GazeLinkLine_Create>().gazeLinkLineBoolReset();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            StartCoroutine(GameExit_Coroutine());
        }

        BlackPixelCounter = Get_BlackPixcelRate((Texture2D)black_Image_Renderer.material.mainTexture);

        Debug.Log("黒いピクセル" + BlackPixelCounter);

    }

    /// <summary>
    /// Starts from the total pixel count and subtracts each fully transparent pixel, e.g. 360000
    /// pixels with 270000 at alpha 0 returns 90000; half-transparent pixels stay counted.
    /// </summary>
    int Get_BlackPixcelRate(Texture2D texture)
    {
        Color[] colors = texture.GetPixels();
        int count = colors.Length;

        for (int i = 0; i < colors.Length; i++)
        {
            if (colors[i].a == 0)
            {
                count--;
            }
        }

        return count;
    }

    /// <summary>
    /// Half-second delay lets the key sound play before the scene changes. It is real time, so it
    /// also ends while paused with P, and the pause is lifted for the next scene.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSecondsRealtime(.5f);
        SceneManager.LoadScene("TitleScene");
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Same real-time wait as Delay, then reloads the active scene, which resets the timer and
    /// flags through Awake and Start.
    /// </summary>
    IEnumerator Delay2()
    {
        yield return new WaitForSecondsRealtime(.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Polls each frame until the exit sound finishes, so it is heard before the application quits.
    /// </summary>
    IEnumerator GameExit_Coroutine()
    {
        AudioSource se_audio = GetComponent<AudioSource>();
        se_audio.Play();
        while (se_audio.isPlaying)
        {
            yield return null;
        }
        Application.Quit();
    }

    /// <summary>
    /// num is 0 to 7 from PixelCountSlider, so texts_Time needs at least eight entries; each shows
    /// when that 10% step was reached.
    /// </summary>
    public void Pass_Value_Parcent(int num)
    {

        texts_Time[num].text = totalTime.ToString("N1") + "s";
    }

    /// <summary>
    /// Records when 90% was erased; the saved value is loaded into lastHighValue_Time on the next
    /// Awake.
    /// </summary>
    public void Set_High_Percent()
    {
        text_Time_High_Parcent.text = totalTime.ToString("N1") + "s";

        SaveGame.Save<float>(lastHighValueTimeKey, totalTime);
    }

    /// <summary>
    /// Shows the localized label for random or in-order mode followed by the file count in
    /// parentheses, e.g. "(5)" for five files.
    /// </summary>
    public void Text_Set(bool is_randommode, int file_num)
    {
        if(is_randommode)
        {
            string random_Label = Localize._localizeData["RANDOM"][Localize.Get_LangageKey(Localize.langage)];
            text_Mode.text = random_Label + "(" + file_num.ToString() + ")";
        }
        else
        {
            string inOrder_Label = Localize._localizeData["INORDER"][Localize.Get_LangageKey(Localize.langage)];
            text_Mode.text = inOrder_Label + "(" + file_num.ToString() +")";
        }
    }

   
}
