/*
 * Sets up the title screen and its options panel, keeping gaze-trace and order settings in static
 * fields and saved storage. Awake copies the stored music flag, colour values and target name into
 * the UI. Start then forces full screen, hides the option canvases and wires the tabs, gaze-trace
 * controls and order buttons. Each gaze-trace control registers its listener before the stored
 * value is assigned, so loading a value saves it back and resets the GazeLinkLine_Create found in
 * the scene. That object must exist, because every reset call dereferences the lookup result.
 */
using BayatGames.SaveGameFree;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class Title_Manager : MonoBehaviour
{ 
    /// <summary>
    /// Code 0 means music plays and code 1 means it does not; any other code leaves the static
    /// BGM_Play as it was.
    /// </summary>
    void Awake()
    {
        //----音楽再生のフラグ参照----
        if (DontDestroyObject.BGM_Play == 0)
        {
            BGM_Play = true;
        }
        else if (DontDestroyObject.BGM_Play == 1)
        {
            BGM_Play = false;
        }

        BGM_Changed = false;

        //----各オプションパラメータの参照----
        r_Slider.GetComponent<Slider>().value = DontDestroyObject.Material_Color_R;
        g_Slider.GetComponent<Slider>().value = DontDestroyObject.Material_Color_G;
        b_Slider.GetComponent<Slider>().value = DontDestroyObject.Material_Color_B;

        // Falls back to "Coin" when nothing is saved under the "target" key.
        TargetBtn.TargetName = SaveGame.Load<string>("target", "Coin");
    }

    // Start is called before the first frame update
    void Start()
    {
        //------画面全画に合わせて、バテ項目をリサイズ-------
        Width = UnityEngine.Screen.width;
        Height = UnityEngine.Screen.height;
        UnityEngine.Screen.SetResolution(Width, Height, true);

        Mode_Drop_Down.Mode = 1;

        Option_Canvas.GetComponent<Canvas>().enabled = false;

        //-------タブの初期化-----
        Time_Option_Canvas.SetActive(false);

        TabButton_Init();

        GazeTrace_Init();

        GameTabButton_Init();

        //-------カーソルのセットアクティブ-----
        Cursor.visible = true;
    }

    /// <summary>
    /// Each button's listener turns its own tab black and shows its panel, and turns every other
    /// tab grey and hides its panel.
    /// </summary>
    private void TabButton_Init()
    {
        Color on_color = new Color(0f, 0f, 0f);
        Color off_color = new Color(0.75f, 0.75f, 0.75f);

        for(int i = 0; i < OptionTab_Button.Length; i++)
        {
            // The loop variable is shared across iterations, so without this copy every listener
            // would see the final i, equal to the array length.
            int tmp_i = i;
            OptionTab_Button[i].onClick.AddListener(() =>
            {
                // Indexes buttons by panel count, so OptionTab_Button needs at least as many
                // entries as OptionTab_Panel.
                for (int j = 0; j < OptionTab_Panel.Length; j++)
                {
                    if (j == tmp_i)
                    {
                        OptionTab_Button[j].GetComponent<Image>().color = on_color;
                        OptionTab_Panel[j].SetActive(true);
                    }
                    else
                    {
                        OptionTab_Button[j].GetComponent<Image>().color = off_color;
                        OptionTab_Panel[j].SetActive(false);
                    }
                }
                Debug.Log("_k:" + tmp_i);
                clickSE.Play();
            });
        }

        // Tab 0 starts selected: with three panels, button 0 is black and panel 0 is shown, while
        // tabs 1 and 2 are grey and hidden.
        int active_i = 0;

        for (int i = 0; i < OptionTab_Panel.Length; i++)
        {
            if (i == active_i)
            {
                OptionTab_Button[i].GetComponent<Image>().color = on_color;
                OptionTab_Panel[i].SetActive(true);
            }
            else
            {
                OptionTab_Button[i].GetComponent<Image>().color = off_color;
                OptionTab_Panel[i].SetActive(false);
            }
        }
    }

    private void DefaltButton_Init()
    {
        defalt_Button.onClick.AddListener(() =>
        {
            defalt_dialog_Panel.SetActive(true);
            clickSE.Play();
        });

        Button[] defalt_dialog_Buttons = defalt_dialog_Panel.GetComponentsInChildren<Button>();

        defalt_dialog_Buttons[0].onClick.AddListener(() =>
        {
            defalt_dialog_Panel.SetActive(false);
            clickSE.Play();
        });

        defalt_dialog_Buttons[1].onClick.AddListener(() =>
        {
            Reset_of_Number();
            defalt_dialog_Panel.SetActive(false);
            clickSE.Play();
        });
    }

    private void Reset_of_Number()
    {
    }

    private void GazeTrace_Init()
    {
        string gazeTraceEnable_Key = "gazeTraceEnable_Key";

        SettingRepository.GeneralSetting timeKey = SettingRepository.GeneralSetting.GazeTraceTime;
        SettingRepository.GeneralSetting widthKey = SettingRepository.GeneralSetting.GazeTraceWidth;
        SettingRepository.GeneralSetting colorKey = SettingRepository.GeneralSetting.GazeTraceColor;

        string[] colorNames = { "Black", "Red", "Yellow", "Magenta", "Green", "Cyan", "Blue", "White" };
        Color[] color = { new Color(0f, 0f, 0f), new Color( 1f, 0f, 0f), new Color(1f, 1f, 0f), new Color(1f, 0f, 1f), new Color(0f, 1f, 0f), new Color(0f, 1f, 1f), new Color(0f, 0f, 1f), new Color(1f, 1f, 1f) };

        EnableSlider_Management enableSlider = gazeTraceEnable_Slider.GetComponent<EnableSlider_Management>();

        // A value of 0 turns tracing off and any other value turns it on.
        gazeTraceEnable_Slider.onValueChanged.AddListener((float f) =>
        {
            if(gazeTraceEnable_Slider.value == 0)
            {
                GazeTrace_Flag = false;
            }
            else
            {
                GazeTrace_Flag = true;
            }
            Debug.Log(GazeTrace_Flag);
            FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
        });
        enableSlider.Slider_Init(gazeTraceEnable_Key);

        // The slider clamps to 1–10, so pressing + at 10 sets 11, which clamps back to 10 and
        // fires no change.
        gazeTraceTime_Slider.minValue = 1;
        gazeTraceTime_Slider.maxValue = 10;
        gazeTraceTime_Slider.onValueChanged.AddListener((float f) =>
        {
            GazeTrace_Time = gazeTraceTime_Slider.value;
            // "f0" drops the decimals, so 3 shows as "3s".
            gazeTraceTime_Text.text = GazeTrace_Time.ToString("f0") + "s";
            SettingRepository.Save(timeKey, gazeTraceTime_Slider.value.ToString());
            FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
        });
        gazeTraceTime_Btn[0].onClick.AddListener(() =>
        {
            gazeTraceTime_Slider.value = gazeTraceTime_Slider.value - 1;
            clickSE.Play();
        });
        gazeTraceTime_Btn[1].onClick.AddListener(() =>
        {
            gazeTraceTime_Slider.value = gazeTraceTime_Slider.value + 1;
            clickSE.Play();
        });

        // Width is limited to 1–20; the buttons below step it by one within that range.
        gazeTraceWidth_Slider.minValue = 1;
        gazeTraceWidth_Slider.maxValue = 20;
        gazeTraceWidth_Slider.onValueChanged.AddListener((float f) =>
        {
            GazeTrace_Width = gazeTraceWidth_Slider.value;
            SettingRepository.Save(widthKey, GazeTrace_Width.ToString());
            gazeTraceWidth_Text.text = GazeTrace_Width.ToString("f0") + "px";
            FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
        });
        gazeTraceWidth_Btn[0].onClick.AddListener(() =>
        {
            gazeTraceWidth_Slider.value = gazeTraceWidth_Slider.value - 1;
            clickSE.Play();
        });
        gazeTraceWidth_Btn[1].onClick.AddListener(() =>
        {
            gazeTraceWidth_Slider.value = gazeTraceWidth_Slider.value + 1;
            clickSE.Play();
        });

        // The option at each index names the colour at the same index of color, so index 2 is
        // "Yellow", (1, 1, 0). Both arrays must keep the same order and length.
        gazeTraceColor_Dropdown.ClearOptions();
        var colorOptionList = new List<TMPro.TMP_Dropdown.OptionData>();
        for (var i = 0; i < colorNames.Length; i++)
        {
            colorOptionList.Add(new TMP_Dropdown.OptionData(colorNames[i], spriteImage));
        }
        gazeTraceColor_Dropdown.AddOptions(colorOptionList);

        gazeTraceColor_Dropdown.onValueChanged.AddListener((int value) =>
        {
            GazeTrace_Color = color[gazeTraceColor_Dropdown.value];
            // Saves the index, not the colour, so Green is stored as "4".
            SettingRepository.Save(colorKey, gazeTraceColor_Dropdown.value.ToString());
            FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
            gazeTraceColor_Dropdown.captionImage.color = color[gazeTraceColor_Dropdown.value];
        });

        // Parsing throws if a stored string is not numeric. A loaded time of 0 clamps to 1 on the
        // slider.
        gazeTraceEnable_Slider.value = int.Parse(SettingRepository.Load(SettingRepository.GeneralSetting.GazeTraceEnable));
        gazeTraceTime_Slider.value = float.Parse(SettingRepository.Load(timeKey));
        gazeTraceWidth_Slider.value = float.Parse(SettingRepository.Load(widthKey));
        gazeTraceColor_Dropdown.value = int.Parse(SettingRepository.Load(colorKey));
        // Set here as well because the colour listener runs only when the loaded index differs
        // from the current one.
        gazeTraceColor_Dropdown.captionImage.color = color[gazeTraceColor_Dropdown.value];

        // Copied directly because an unchanged slider or dropdown value fires no listener.
        GazeTrace_Time = gazeTraceTime_Slider.value;
        GazeTrace_Width = gazeTraceWidth_Slider.value;
        GazeTrace_Color = color[gazeTraceColor_Dropdown.value];
        FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
    }

    /// <summary>
    /// Any nonzero value becomes 0 and 0 becomes 1. Assigning the value runs the enable listener,
    /// which updates GazeTrace_Flag.
    /// </summary>
    public void GazeTraceEnbleSlider_Change()
    {
        if(gazeTraceEnable_Slider.value == 0)
        {
            gazeTraceEnable_Slider.value = 1;
        }
        else
        {
            gazeTraceEnable_Slider.value = 0;
        }
    }

    private void GameTabButton_Init()
    {
        Order_Compornent();
    }

    private void Order_Compornent()
    {
        // Child index 1 of each button holds its check mark image.
        var check_in_order = button_InOrder.transform.GetChild(1).GetComponent<Image>();
        var check_random = button_Random.transform.GetChild(1).GetComponent<Image>();

        // Defaults to in-order when nothing is saved. Exactly one of the two check marks is shown
        // at a time.
        GetImageFor2D.Is_Order_Random = SaveGame.Load<bool>("Is_Order_Random", false);

        check_in_order.enabled = !(GetImageFor2D.Is_Order_Random);
        check_random.enabled = GetImageFor2D.Is_Order_Random;

        button_InOrder.onClick.AddListener(() =>
        {
            GetImageFor2D.Is_Order_Random = false;
            check_in_order.enabled = true;
            check_random.enabled = false;
            // Each choice is saved as soon as it is clicked, so it still applies the next time the
            // scene loads.
            SaveGame.Save<bool>("Is_Order_Random", GetImageFor2D.Is_Order_Random);
            clickSE.Play();
        });

        button_Random.onClick.AddListener(() =>
        {
            GetImageFor2D.Is_Order_Random = true;
            check_in_order.enabled = false;
            check_random.enabled = true;
            SaveGame.Save<bool>("Is_Order_Random", GetImageFor2D.Is_Order_Random);
            clickSE.Play();
        });
    }
}
