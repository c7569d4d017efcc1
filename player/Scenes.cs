// The player's scenes: each builds, in code, the objects that its scripts find by name, path,
// tag or type or hold in serialized fields, and the UI wiring a scene file would hold.
// Art and sound are blank placeholders.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>
    /// Begin clears the previous scene's registries, the named builder creates the objects, and
    /// Finish fills whatever serialized fields remain empty. Finish comes last because it skips
    /// filled fields, so explicit Set calls made by builders take precedence over placeholders. An
    /// unknown name logs an error, then Finish runs over an empty scene.
    /// </summary>
    public static void Build(string name)
    {
        Begin();
        switch (name)
        {
            case "TitleScene": Title(); break;
            case "MainScene": MainScene(); break;
            case "ResultScene": Result(); break;
            case "Panel_Mode_ResultScene": PanelResult(); break;
            case "2DModeScene": Scratch(); break;
            case "Preserve_Tower": Asteroid(); break;
            default: Debug.LogError("Scene '" + name + "' has no builder"); break;
        }
        Finish();
    }

    static Slider Range(string path, float min, float max) { var s = Get<Slider>(path); s.minValue = min; s.maxValue = max; return s; }
    /// <summary>
    /// The camera sits at z = -10 and is tagged MainCamera, so lookups by that tag find it.
    /// </summary>
    static GameObject Camera(string name)
    {
        var cam = Obj(name, typeof(Camera)).Tag("MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }
    /// <summary>
    /// The button object gets an Image, an AudioSource and the dwell script T. A "Gauge" Slider
    /// child goes into T's field named slider, and Set throws if T has none. The Button is returned
    /// so the caller can add its click listener.
    /// </summary>
    static Button Dwell<T>(string path) where T : Component
    {
        var b = Get<Button>(path);
        Obj(path, typeof(Image), typeof(AudioSource), typeof(T));
        var gauge = Get<Slider>(path + "/Gauge");
        b.GetComponent<T>().Set("slider", gauge);
        return b;
    }

    /// <summary>コインのプレハブ: 粒子に当たると落ちる</summary>
    static GameObject Coin(string name, Transform gun)
    {
        // Coins are tagged and layered as Target and float with gravity off. Each keeps the gun
        // transform and a Filter child.
        var coin = Prefab(name, typeof(MeshFilter), typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(Coll_Bullet_to_Target)).Tag("Target");
        coin.layer = LayerMask.NameToLayer("Target");
        coin.GetComponent<Rigidbody>().useGravity = false;
        coin.GetComponent<Coll_Bullet_to_Target>().Razergun_transform = gun;
        // Child is used because prefabs are not in Kit's path registry. The child is marked as
        // prefab because its parent is one.
        coin.GetComponent<Coll_Bullet_to_Target>().Filter = coin.Child("Filter", typeof(MeshRenderer));
        return coin;
    }

    /// <summary>風船のプレハブ: Ray か粒子で割れる</summary>
    static GameObject Balloon(string name)
    {
        var balloon = Prefab(name, typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(TargetBalloon)).Tag("Target");
        balloon.layer = LayerMask.NameToLayer("Target");
        balloon.GetComponent<Rigidbody>().useGravity = false;
        // The explosion is a separate prefab. main is a module handle, so setting duration on the
        // local changes the particle system itself.
        var explosion = Prefab(name + "_Explosion", typeof(ParticleSystem), typeof(AudioSource), typeof(DestroyParticle));
        var main = explosion.GetComponent<ParticleSystem>().main;
        main.duration = 1;
        balloon.GetComponent<TargetBalloon>().ExplosionEffect = explosion;
        return balloon;
    }

    /// <summary>Create_Target の的のプレハブ</summary>
    static void Targets(Create_Target create, Transform gun)
    {
        // The two coin prefabs differ only in name. original points to the same prefab as Target2.
        create.Target = Coin("SS_Target", gun);
        create.Target2 = Coin("Target", gun);
        create.S_BalloonTarget = Balloon("SS_TargetBalloon");
        create.BalloonTarget = Balloon("TargetBalloon");
        create.original = create.Target2;
        // The bomb prefab has no components, only the Bomb tag.
        create.Bomb = Prefab("SS_Bomb").Tag("Bomb");
        create.Back_Right = Prefab("Back_Right_Particle", typeof(ParticleSystem));
    }

    static void Title()
    {
        // 小惑星モードの設定
        const string ast = "Option_Canvas/Asteroid_Panel/";
        Obj("Asteroid_PropatyDate", typeof(Asteroid_PropatyDate));
        // Index i runs S, M, L for sizes and pop ranges and Low, Middle, High for speeds. For
        // example, i = 0 gives "Size_S" and "Speed_Low".
        var sizes = new GameObject[3]; var speeds = new GameObject[3]; var pops = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            sizes[i] = Obj(ast + "Size_" + "SML"[i], typeof(Image), typeof(Button));
            speeds[i] = Obj(ast + "Speed_" + new[] { "Low", "Middle", "High" }[i], typeof(Image), typeof(Button));
            pops[i] = Get<Button>(ast + "PopRange_" + "SML"[i]);
            // Get<Button> above already added an Image, so this call adds nothing.
            Obj(ast + "PopRange_" + "SML"[i], typeof(Image));
        }
        Obj(ast + "EnemyScall", typeof(EnemyScallInterface)).GetComponent<EnemyScallInterface>().Set("EnemySize_ButtonObjects", sizes);
        Obj(ast + "EnemySpeed", typeof(EnemySpeedInterface)).GetComponent<EnemySpeedInterface>().Set("EnemySpeed_ButtonObjects", speeds);
        Obj(ast + "PopRange", typeof(PopRangeInrerface)).GetComponent<PopRangeInrerface>().Set("size_Buttons", pops);
        // The dropdown's GameObject is stored here, not the TMP_Dropdown component.
        Obj(ast + "EnemyColor", typeof(EnemyColorInterface)).GetComponent<EnemyColorInterface>().Set("colorSet_Dropdown", Obj(ast + "EnemyColor_Dropdown", typeof(TMP_Dropdown)));
        Obj(ast + "BulletVisible", typeof(BulletVisibleInterface)).GetComponent<BulletVisibleInterface>()
            .Set("VisibleButton_Object", Obj(ast + "Bullet_Btn", typeof(Image), typeof(Button))).Set("InVisibleButton_Object", Obj(ast + "Pointer_Btn", typeof(Image), typeof(Button)));
        // The script's audioSource field gets the AudioSource on its own object.
        Obj(ast + "BackGroundColor", typeof(AudioSource), typeof(BackGroundColorInterface)).GetComponent<BackGroundColorInterface>()
            .Set("dropdown_Color", Get<TMP_Dropdown>(ast + "BackGround_Dropdown")).Set("audioSource", Obj(ast + "BackGroundColor").GetComponent<AudioSource>());

        Camera("MainCamera");
        Obj("CreditCamera", typeof(Camera), typeof(Animator)).Off();
        Obj("Select_SE", typeof(AudioSource));

        // 残るもの: 設定、視線マウス、スクリーンショット、振動デバイス
        Obj("DontDestroyObject", typeof(DontDestroyObject)).GetComponent<DontDestroyObject>().Debug_text = Obj("Canvas/Debug_text", typeof(Text));
        // Both prefabs go to DontDestroy_Checker, and Gazemouse_Controller has no components.
        var awaker = Prefab("Exe_Awaker", typeof(Exe_awake));
        var controller = Prefab("Gazemouse_Controller");
        var checker = Get<DontDestroy_Checker>("DontDestroy_Checker");
        checker.Exe_Awaker = awaker; checker.Gazemouse_Controller = controller;
        // シャッターの画面は Capture の下に置き、Capture とともにシーンをまたいで残る
        Obj("Capture", typeof(AudioSource), typeof(Capture)).GetComponent<Capture>().Set("shutter_Image", Get<Image>("Capture/Capture_Canvas/Shutter_Image"));
        Get<Image>("Capture/Capture_Canvas/Shutter_Image").enabled = false;
        Obj("SettingRepository", typeof(SettingRepository));
        Obj("Cursor_Image", typeof(Cursor_Image));
        Obj("BGM", typeof(AudioSource), typeof(BGM)).GetComponent<AudioSource>().loop = true;
        Obj("GazeLinkLine", typeof(LineRenderer), typeof(GazeLinkLine_Create));
        // Obj returns the camera built above, so the coins' gun is the main camera's transform.
        Targets(Get<Create_Target>("Title_Grid"), Obj("MainCamera").transform);
        Obj("Title_Grid", typeof(AudioSource));
        Obj("Scene_Transfar", typeof(Scene_Transfar));
        Obj("Mode_Select", typeof(Mode_Select), typeof(Mode_Drop_Down));

        // タイトル画面
        var canvas = Obj("Canvas", typeof(Canvas));
        var tm = Get<Title_Manager>("Title_Manager");
        // タグ exe_awake のボタンには Exe_awake がシーンごとにクリックを足す
        Obj("Canvas/Gaze_Btn", typeof(Image), typeof(Button), typeof(EyeCon_Controll)).Tag("exe_awake");
        Obj("Canvas/Flashing_Text", typeof(Text), typeof(Flashing_Text)).GetComponent<Text>().text = "Gaze";
        var bgm = Obj("Canvas/BGM_Btn", typeof(Image), typeof(Button), typeof(AudioSource), typeof(BGM_Manager)).GetComponent<BGM_Manager>();
        bgm.Set("thisBtn_image", bgm.GetComponent<Image>());
        Click("Canvas/BGM_Btn", bgm.Clicked);
        var gun = Get<Gun_Type>("Canvas/Gun_Type");
        Click("Canvas/Gun_Type/Lazer_Gun_Btn", gun.Lazer_Gun);
        Click("Canvas/Gun_Type/Ai_Chan_Btn", gun.Ai_Chan);
        Click("Canvas/Gun_Type/NojaOji_Btn", gun.NojaOji);
        // The None button is wired to Kagamine_Ren.
        Click("Canvas/Gun_Type/None_Btn", gun.Kagamine_Ren);
        var target = Get<TargetBtn>("Canvas/TargetBtn");
        // Image and RectTransform fields point to the same objects, through Get on their two
        // component types.
        target.Set("coinBtn", Get<Image>("Canvas/TargetBtn/Coin_Btn")).Set("balloonBtn", Get<Image>("Canvas/TargetBtn/Balloon_Btn"))
            .Set("coverImage", Get<Image>("Canvas/TargetBtn/Cover_Line")).Set("coinBtnRect", Get<RectTransform>("Canvas/TargetBtn/Coin_Btn"))
            .Set("balloonBtnRect", Get<RectTransform>("Canvas/TargetBtn/Balloon_Btn"));
        Click("Canvas/TargetBtn/Coin_Btn", target.ClickedCoinBtn);
        Click("Canvas/TargetBtn/Balloon_Btn", target.ClickedBalloonBtn);
        var bullet = Get<BulletBtn>("Canvas/BulletBtn");
        bullet.Set("limitedBtn", Get<Image>("Canvas/BulletBtn/Limited_Btn")).Set("infinityBtn", Get<Image>("Canvas/BulletBtn/Infinity_Btn"))
            .Set("limitedBtnRect", Get<RectTransform>("Canvas/BulletBtn/Limited_Btn")).Set("infinityBtnRect", Get<RectTransform>("Canvas/BulletBtn/Infinity_Btn"));
        Click("Canvas/BulletBtn/Limited_Btn", bullet.ClickedLimitedBtn);
        Click("Canvas/BulletBtn/Infinity_Btn", bullet.ClickedInfinityBtn);
        var option = Get<OptionBtn>("Canvas/Option_Btn");
        Click("Canvas/Option_Btn", option.Click_Option_Btn);
        Click("Canvas/Quit_Btn", option.ClickedQuitBtn);
        var credit = Get<Credit_Btn>("Canvas/Credit_Btn");
        credit.MainCanvas = canvas;
        credit.Back_Btn = Obj("CreditCanvas/Back_Btn", typeof(Image), typeof(Button), typeof(Back_image));
        Click("Canvas/Credit_Btn", credit.Credit_Available);
        Click("CreditCanvas/Back_Btn", credit.Back_Btn_Clicked);
        Obj("CreditCanvas/Credit_Image", typeof(Image));
        // CreditCanvas starts deactivated, after its children and Back_Btn are in place.
        Obj("CreditCanvas", typeof(Canvas)).Off();
        var explain = Obj("Explain_ShortCutKey", typeof(Explain_ShortCutKey)).GetComponent<Explain_ShortCutKey>();
        explain.Set("Explain_Image", Get<Canvas>("Explain_Image"));
        // Explain_Image stays active with only its Canvas disabled, unlike CreditCanvas.
        Get<Canvas>("Explain_Image").enabled = false;
        Click("Canvas/Explain_Btn", explain.Btn_Clicked);
        Click("Explain_Image/Back_Btn", explain.Back_Btn_Clicked);
        Get<Canvas>("Shortcut_Canvas").enabled = false;
        Obj("Shortcut_Canvas", typeof(ShortcutCanvasManager));
        Obj("ShortCommand_InTitle", typeof(ShortCommand_InTitle), typeof(TitleKeyManager), typeof(AudioSource), typeof(Input_T));
        Obj("ShortCommand_InTitle").GetComponent<TitleKeyManager>().Set("_TM", tm);
        Obj("ShortCommand_InTitle").GetComponent<Input_T>().Time_Canvas = Obj("Time_Option_Canvas");
        Obj("ShortCommand_InTitle").GetComponent<Input_T>().Btn = credit.Back_Btn;
        Click("Canvas/Capture_Btn", Obj("Capture").GetComponent<Capture>().ScreenShot);
        Click("Canvas/Demo_Btn", Get<Demo>("Canvas/Demo_Btn").BtnClicked);

        // モード選択: ボタン、視線で 1 秒見るボタン
        var transfar = Obj("Scene_Transfar").GetComponent<Scene_Transfar>();
        Click("Canvas/Modes/Scratch_Btn", transfar.Trance_Scratch);
        Click("Canvas/Modes/Asteroid_Btn", transfar.Trance_Asteroid);
        Click("Canvas/Modes/Panel_Btn", transfar.Trance_PanelMode);
        Click("Canvas/Modes/Crush_Btn", transfar.Trance_CrushMode);
        Dwell<ScratchModeBtn>("Canvas/Dwell/Scratch_Dwell").onClick.AddListener(Obj("Canvas/Dwell/Scratch_Dwell").GetComponent<ScratchModeBtn>().Load_Scene);
        Dwell<Button_Scene_Transition>("Canvas/Dwell/Asteroid_Dwell").onClick.AddListener(Obj("Canvas/Dwell/Asteroid_Dwell").GetComponent<Button_Scene_Transition>().Load_Scene);
        // This dwell button loads Preserve_Tower, the last scene in Program's build list.
        Obj("Canvas/Dwell/Asteroid_Dwell").GetComponent<Button_Scene_Transition>().Set("ToSceneName", "Preserve_Tower");
        Dwell<Scene_Load>("Canvas/Dwell/Panel_Dwell").onClick.AddListener(Obj("Canvas/Dwell/Panel_Dwell").GetComponent<Scene_Load>().Load_Scene);
        Dwell<Crush_Mode>("Canvas/Dwell/Crush_Dwell").onClick.AddListener(Obj("Canvas/Dwell/Crush_Dwell").GetComponent<Crush_Mode>().Load_Scene);
        // The exit dwell object gets a gauge but no Button.
        Obj("Canvas/Exit_Dwell", typeof(Image), typeof(GameExitButton)).GetComponent<GameExitButton>().Set("slider", Get<Slider>("Canvas/Exit_Dwell/Gauge"));
        Obj("Canvas/Option_Btn", typeof(Animator), typeof(ButtonAnimation));

        // オプション画面
        var opt = Obj("Option_Canvas", typeof(Canvas), typeof(ResizeBackground));
        Obj("Option_Canvas/Background", typeof(Image), typeof(ResizeOptionBackground)).GetComponent<ResizeOptionBackground>().Set("optionCanvas", opt.GetComponent<RectTransform>());
        Obj("Option_Canvas/Scrollbar", typeof(ScrollBarAdjust));
        var setting = Get<Setting_Option>("Option_Canvas/Setting_Option");
        Click("Option_Canvas/Back_Btn", setting.Back_Btn);
        Click("Time_Option_Canvas/Back_Btn", setting.Back_Time_Btn);
        string[] tabs = { "Game", "GazeTrace", "Asteroid", "Device" };
        var tabButtons = new Button[tabs.Length]; var tabPanels = new GameObject[tabs.Length];
        // Buttons and panels line up by index. For example, index 2 pairs Asteroid_Tab with
        // Asteroid_Panel, the panel that holds the asteroid settings built above.
        for (int i = 0; i < tabs.Length; i++)
        {
            tabButtons[i] = Get<Button>("Option_Canvas/Tabs/" + tabs[i] + "_Tab");
            Obj("Option_Canvas/Tabs/" + tabs[i] + "_Tab", typeof(Image));
            tabPanels[i] = Obj("Option_Canvas/" + tabs[i] + "_Panel", typeof(Image));
        }
        tm.Set("OptionTab_Button", tabButtons).Set("OptionTab_Panel", tabPanels).Set("clickSE", Get<AudioSource>("Select_SE"));
        tm.Option_Canvas = opt;
        // These fields take the slider GameObjects, not the Slider components.
        tm.r_Slider = Obj("Option_Canvas/Game_Panel/R_Slider", typeof(Slider));
        tm.g_Slider = Obj("Option_Canvas/Game_Panel/G_Slider", typeof(Slider));
        tm.b_Slider = Obj("Option_Canvas/Game_Panel/B_Slider", typeof(Slider));
        Obj("Option_Canvas/Game_Panel/Color_Preview", typeof(Color_Slider_Value));
        Get<Color_Slider_Value>("Option_Canvas/Game_Panel/Color_Preview").Set("tg_1", Get<Image>("Option_Canvas/Game_Panel/Color_Preview"));
        Click("Option_Canvas/Game_Panel/Time_Option_Btn", Get<Time_Option_Btn>("Option_Canvas/Game_Panel/Time_Option_Btn").Click);
        var inOrder = Get<Button>("Option_Canvas/Game_Panel/InOrder_Btn");
        var random = Get<Button>("Option_Canvas/Game_Panel/Random_Btn");
        // Each of the two order buttons gets Text and Check children.
        foreach (var b in new[] { "InOrder_Btn", "Random_Btn" }) { Obj("Option_Canvas/Game_Panel/" + b + "/Text", typeof(Text)); Obj("Option_Canvas/Game_Panel/" + b + "/Check", typeof(Image)); }
        tm.Set("button_InOrder", inOrder).Set("button_Random", random);
        var drop = Get<Dropdown>("Option_Canvas/Game_Panel/Image_Dropdown");
        Obj("Option_Canvas/Game_Panel/Image_Dropdown", typeof(Image_Dropdown)).GetComponent<Image_Dropdown>().Image_DropDown = drop;
        var dialog = Obj("Option_Canvas/Defalt_Dialog", typeof(Image));
        Get<Button>("Option_Canvas/Defalt_Dialog/Cancel_Btn"); Get<Button>("Option_Canvas/Defalt_Dialog/OK_Btn");
        // The dialog starts deactivated, and no click listeners are added to its buttons here.
        dialog.Off();
        tm.Set("defalt_dialog_Panel", dialog).Set("defalt_Button", Get<Button>("Option_Canvas/Game_Panel/Defalt_Btn"));

        // 視線の軌跡
        const string gz = "Option_Canvas/GazeTrace_Panel/";
        var enable = Get<Slider>(gz + "GazeTraceEnable_Slider");
        Obj(gz + "GazeTraceEnable_Slider", typeof(EnableSlider_Management));
        tm.Set("gazeTraceEnable_Slider", enable).Set("gazeTraceTime_Slider", Get<Slider>(gz + "GazeTraceTime_Slider"))
            .Set("gazeTraceWidth_Slider", Get<Slider>(gz + "GazeTraceWidth_Slider"))
            .Set("gazeTraceTime_Text", Get<TextMeshProUGUI>(gz + "GazeTraceTime_Text")).Set("gazeTraceWidth_Text", Get<TextMeshProUGUI>(gz + "GazeTraceWidth_Text"))
            .Set("gazeTraceTime_Btn", new[] { Get<Button>(gz + "GazeTraceTime_Down"), Get<Button>(gz + "GazeTraceTime_Up") })
            .Set("gazeTraceWidth_Btn", new[] { Get<Button>(gz + "GazeTraceWidth_Down"), Get<Button>(gz + "GazeTraceWidth_Up") })
            .Set("gazeTraceColor_Dropdown", Get<TMP_Dropdown>(gz + "GazeTraceColor_Dropdown"));
        Click(gz + "GazeTraceEnable_Btn", tm.GazeTraceEnbleSlider_Change);
        // Only the time Up button gets a dwell script and a Gauge slider.
        Obj(gz + "GazeTraceTime_Up", typeof(Image), typeof(DwellSliderButton));
        Get<Slider>(gz + "GazeTraceTime_Up/Gauge");

        // ステージの時間
        var timeCanvas = Obj("Time_Option_Canvas", typeof(Canvas));
        tm.Time_Option_Canvas = timeCanvas;
        var texts = Get<Time_text_manager>("Time_Option_Canvas/Time_text_manager");
        // Stage s stores its Down changer at 2s-2 and its Up changer at 2s-1. For example, stage 3
        // uses indices 4 and 5.
        var changers = new Time_Change_Btn[10];
        for (int s = 1; s <= 5; s++)
        {
            string stage = "Time_Option_Canvas/Stage_" + s + "_Row/";
            texts.Set("Stage_" + s, Obj(stage + "Stage_" + s + "_Time", typeof(Text)));
            var slider = Range(stage + "Slider", 10, 600);
            var down = Obj(stage + "Down_Btn", typeof(Image), typeof(Button), typeof(AudioSource), typeof(Time_Change_Btn));
            var up = Obj(stage + "Up_Btn", typeof(Image), typeof(Button), typeof(AudioSource), typeof(Time_Change_Btn));
            changers[2 * s - 2] = down.GetComponent<Time_Change_Btn>(); changers[2 * s - 1] = up.GetComponent<Time_Change_Btn>();
            // Stage 1 uses Time_Slider, and stages 2 to 5 use Time_Slider_2 to Time_Slider_5,
            // looked up by name in Assembly-CSharp.
            var type = Type.GetType(s == 1 ? "Time_Slider, Assembly-CSharp" : "Time_Slider_" + s + ", Assembly-CSharp");
            var ts = Obj(stage + "Slider", type).GetComponent(type);
            ts.Set("Up_Btn", up).Set("Down_Btn", down);
            // for-loop variable s is one variable shared by every closure, so each stage's
            // listeners capture their own copy in n.
            int n = s;
            // Each value change calls the stage script's Slider_Value_Change by reflection,
            // without arguments.
            slider.onValueChanged.AddListener(f => type.GetMethod("Slider_Value_Change").Invoke(ts, null));
            Click(stage + "Down_Btn", () => typeof(Time_Change_Btn).GetMethod("Stage_" + n + "_Down").Invoke(down.GetComponent<Time_Change_Btn>(), null));
            Click(stage + "Up_Btn", () => typeof(Time_Change_Btn).GetMethod("Stage_" + n + "_Up").Invoke(up.GetComponent<Time_Change_Btn>(), null));
            var inf = Obj(stage + "Infinity", typeof(Toggle), typeof(Infinity_Switch)).GetComponent<Infinity_Switch>();
            inf.Time_Text_Manager = texts.gameObject;
            // isOn is set before the listener is attached, so this assignment does not run a stage
            // switch.
            Get<Toggle>(stage + "Infinity").isOn = false;
            Get<Toggle>(stage + "Infinity").onValueChanged.AddListener(on => typeof(Infinity_Switch).GetMethod("Stage_" + n + "_Switch").Invoke(inf, null));
        }
        foreach (var c in changers)
            for (int s = 1; s <= 5; s++)
            {
                // Each of the ten changers receives references to all ten Up and Down button
                // objects.
                c.Set("Stage_" + s + "_Down_Btn", changers[2 * s - 2].gameObject).Set("Stage_" + s + "_Up_Btn", changers[2 * s - 1].gameObject);
                c.slider = Obj("Time_Option_Canvas/Stage_" + s + "_Row/Slider").GetComponent<Slider>();
            }
        Obj("Time_Option_Canvas/Time_text_manager", typeof(Text));

        // 振動デバイス
        const string dev = "Option_Canvas/Device_Panel/";
        var vibe = Get<VibemanManager_20200826>(dev + "VibemanManager");
        // The VibemanState prefab and the device panel's dropdowns, texts and image go into
        // VibemanManager_20200826's fields by name.
        vibe.Set("vibeman_states", Prefab("VibemanState", typeof(VibemanState)))
            .Set("work_dropdown_tmp", Get<TMP_Dropdown>(dev + "Work_Dropdown")).Set("com_dropdown_tmp", Get<TMP_Dropdown>(dev + "COM_Dropdown"))
            .Set("text_tmp", Get<TextMeshProUGUI>(dev + "Status_Text")).Set("time_tmp", Get<TextMeshProUGUI>(dev + "Time_Text"))
            .Set("bata_tmp", Get<TextMeshProUGUI>(dev + "Version_Text")).Set("image", Get<Image>(dev + "Device_Image"))
            .Set("dropdown_raycastimage", Get<Image>(dev + "Work_Dropdown"));
        Obj(dev + "Search_Icon", typeof(Image), typeof(Image_Rotation));
        Click(dev + "Search_Btn", vibe.VibeManSerch_Button);
        // The Up and Down buttons change the time value by 100 in each direction.
        Click(dev + "Time_Up", () => vibe.ChangeTimeValue(100));
        Click(dev + "Time_Down", () => vibe.ChangeTimeValue(-100));
        // The listeners ignore the new index and call the managers' change methods.
        Get<TMP_Dropdown>(dev + "Work_Dropdown").onValueChanged.AddListener(i => vibe.DropDownValueChange());
        Get<TMP_Dropdown>(dev + "COM_Dropdown").onValueChanged.AddListener(i => vibe.COMport_DropDownChange());
    }
}
