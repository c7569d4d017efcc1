// The player's 2DModeScene (Scratch mode) and Preserve_Tower (asteroid defence).
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>10 x 10 の板 (XZ 平面、uv つき)。-90 度 X に回すとカメラを向く</summary>
    static Mesh PlaneMesh() => new Mesh
    {
        vertices = new[] { new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(-5, 0, 5), new Vector3(5, 0, 5) },
        uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
        triangles = new[] { 0, 2, 1, 2, 3, 1 },
    };

    /// <summary>
    /// Scratch wires up the Scratch-mode scene. The camera component it creates goes to the
    /// painting controller. The GazeView view and the ScratchModeManager get their objects before
    /// the picture, covering plane and UI are built. The manager is then handed the texts, the
    /// plane's renderer and the buttons it drives.
    /// </summary>
    static void Scratch()
    {
        // The Camera component itself is kept, not the GameObject, because PaintController's
        // MainCamera field below takes a Camera.
        var camera = Camera("Main Camera").GetComponent<Camera>();
        Obj("Select_SE", typeof(AudioSource));
        Obj("BGM", typeof(AudioSource));
        Obj("CountDownVoice", typeof(AudioSource));
        // GazeLinkLine_Create declares RequireComponent(LineRenderer), so the renderer is
        // requested in the same call.
        Obj("GazeLinkLine", typeof(LineRenderer), typeof(GazeLinkLine_Create));
        // GazeView と ScratchModeManager の Start が、それを使うものより先に走る
        var gaze = Get<GazeView>("GazeView");
        // GazeView receives both overlay images as GameObjects: the heat-map image and the trail
        // image, which share one HeatMap_Canvas.
        gaze.image_canvas = Obj("HeatMap_Canvas/HeatMap_Image", typeof(Image));
        gaze.Line_canvas = Obj("HeatMap_Canvas/Line_Image", typeof(Image));
        // Only the heat-map image starts active; the trail image stays hidden until something
        // turns it on.
        gaze.Line_canvas.SetActive(false);
        Obj("ScratchModeManager", typeof(AudioSource), typeof(ScratchModeManager));

        // 絵と、それを覆う黒い板 (レイヤー 2 の MeshCollider)
        var picture = Obj("Picture", typeof(MeshFilter), typeof(MeshRenderer), typeof(GetImageFor2D));
        // PlaneMesh lies flat in XZ, and this -90 degree turn about X stands it upright; the black
        // plane below uses the same turn so the two overlap exactly.
        picture.transform.rotation = Quaternion.Euler(-90, 0, 0);
        picture.GetComponent<MeshFilter>().sharedMesh = PlaneMesh();
        // The picture starts on the "NullImage" texture, set through the private field of the same
        // name.
        picture.GetComponent<GetImageFor2D>().Set("NullImage", Texture("NullImage"));
        var black = Obj("BlackPlane", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(PaintController));
        // Layer 2 is Unity's built-in Ignore Raycast layer.
        black.layer = 2;
        // Offsetting by 0.01 along -Z keeps the black plane from sharing a depth with the picture
        // at the origin, so the two same-sized quads do not z-fight.
        black.transform.position = new Vector3(0, 0, -0.01f);
        black.transform.rotation = Quaternion.Euler(-90, 0, 0);
        black.GetComponent<MeshFilter>().sharedMesh = PlaneMesh();
        // PaintController is given the camera that Scratch created above.
        black.GetComponent<PaintController>().MainCamera = camera;
        // Both cheer particle systems go in as one array under the private field "particles".
        black.GetComponent<PaintController>().Set("particles", new[] { Get<ParticleSystem>("Cheer_Particle"), Get<ParticleSystem>("Cheer_Particle_2") });

        // 画面
        Obj("Canvas", typeof(Canvas));
        Obj("Canvas/PixelCountSlider", typeof(Slider), typeof(PixelCountSlider));
        Obj("Canvas/PixelCountSlider/Label", typeof(Text));
        Obj("CountDown_txt", typeof(Text), typeof(CountDownText));
        var brush = Obj("Canvas/BrushSizeSlider", typeof(Slider), typeof(BrushSizeSlider));
        // The brush slider spans 0.5 to 3 and starts at 1, which is set before the listener below
        // is attached.
        Range("Canvas/BrushSizeSlider", 0.5f, 3).value = 1;
        Obj("Canvas/BrushSizeSlider/NumberOfBrushSize_txt", typeof(Text));
        // The slider's new value f is dropped; ValueChanged takes no argument.
        brush.GetComponent<Slider>().onValueChanged.AddListener(f => brush.GetComponent<BrushSizeSlider>().ValueChanged());
        var smoothing = Obj("Canvas/AntiAliasingToggle", typeof(Toggle), typeof(AntiAliasingToggle));
        // The toggle's starting state comes from the static ScratchModeManager.antiAliasing, and a
        // static keeps its value across scene loads.
        smoothing.GetComponent<Toggle>().isOn = ScratchModeManager.antiAliasing;
        smoothing.GetComponent<Toggle>().onValueChanged.AddListener(on => smoothing.GetComponent<AntiAliasingToggle>().ValueChanged());
        var heat = Obj("Canvas/HeatMapToggle", typeof(Toggle), typeof(HeatMapToggle));
        // As with the slider, the toggle's bool is ignored and HeatMapToggle.ToggleChanged is
        // called bare.
        heat.GetComponent<Toggle>().onValueChanged.AddListener(on => heat.GetComponent<HeatMapToggle>().ToggleChanged());
        // HeatMapToggle gets the whole HeatMap_Canvas object that the two GazeView images above
        // sit under.
        heat.GetComponent<HeatMapToggle>().HeatMapCanvas = Obj("HeatMap_Canvas", typeof(Canvas));

        // The manager reference is taken here, after the UI it needs has been built.
        var manager = Obj("ScratchModeManager", typeof(AudioSource), typeof(ScratchModeManager)).GetComponent<ScratchModeManager>();
        manager.TotalTimeText = Get<Text>("Canvas/TotalTime_txt");
        manager.TimeDifferenceText = Get<Text>("Canvas/TimeDifference_txt");
        manager.HeatMapToggle = heat;
        var times = new TextMeshProUGUI[8];
        // Labels are found as "Time_" + (i + 1) * 10: i = 0 gives Time_10 and i = 7 gives Time_80,
        // so the array covers 10 to 80.
        for (int i = 0; i < 8; i++) times[i] = Get<TextMeshProUGUI>("Canvas/Times/Time_" + (i + 1) * 10);
        // Time_90 and Time_Full are set into their own fields, separate from the eight-entry
        // array, and the black plane's MeshRenderer goes to black_Image_Renderer.
        manager.Set("texts_Time", times).Set("text_Time_High_Parcent", Get<TextMeshProUGUI>("Canvas/Times/Time_90"))
            .Set("text_Time_Full", Get<TextMeshProUGUI>("Canvas/Times/Time_Full")).Set("text_Mode", Get<TextMeshProUGUI>("Canvas/Mode_txt"))
            .Set("black_Image_Renderer", black.GetComponent<MeshRenderer>()).Set("button_Stop", Get<Button>("Canvas/Stop_Btn"))
            .Set("Shortcut_Canvas", Get<Canvas>("Shortcut_Canvas"));
        // The shortcut canvas is handed to the manager above and starts hidden here.
        Get<Canvas>("Shortcut_Canvas").enabled = false;
        // ResultButtons adds the title, restart and exit handlers and their gauges first. The next
        // line then stores those three objects on the manager after passing each through Off.
        ResultButtons();
        manager.TitleBtn = Obj("Canvas/Title_btn").Off(); manager.RstBtn = Obj("Canvas/Rst_btn").Off(); manager.ExitBtn = Obj("Canvas/Exit_btn").Off();

    }
}

static partial class Scenes
{
    /// <summary>
    /// Asteroid builds the Preserve_Tower scene. It sets up an orthographic camera, the gaze
    /// recording, heat-map and result UI, and the time and hit counters. Next come the bullet,
    /// target and hit-effect prefabs around one shooter, and last the key and shortcut canvases.
    /// </summary>
    static void Asteroid()
    {
        var camera = Camera("Main Camera").GetComponent<Camera>();
        // With orthographic size 10, the view is 20 world units tall at any aspect ratio.
        camera.orthographic = true;
        camera.orthographicSize = 10;

        // 記録と結果 (ほかのものの Start より先に)
        Obj("GazeView_Asteroid", typeof(GazeView_Asteroid));
        var ui = Get<GazeViewUI>("GazeViewUI");
        // GazeViewUI receives both heat-map images, the gaze UI canvas and its file-name text
        // through private fields.
        ui.Set("hm_Canvas", Obj("HeatMap_Canvas/HeatMap_Image", typeof(Image))).Set("line_Canvas", Obj("HeatMap_Canvas/Line_Image", typeof(Image)))
            .Set("UICanvas", Get<Canvas>("GazeUI_Canvas")).Set("text_FileName", Get<TextMeshProUGUI>("GazeUI_Canvas/FileName_txt"));
        // The heat map, the trail and the gaze UI canvas all start hidden.
        Get<Image>("HeatMap_Canvas/HeatMap_Image").enabled = false;
        Get<Image>("HeatMap_Canvas/Line_Image").enabled = false;
        Get<Canvas>("GazeUI_Canvas").enabled = false;
        // The gravity-centre marker lives on the gaze UI canvas, so it is shown only when that
        // canvas is enabled.
        Obj("Gravity_Center_Calculation", typeof(Gravity_Center_Calculation)).GetComponent<Gravity_Center_Calculation>()
            .Set("gravityCenter_Marker", Get<RectTransform>("GazeUI_Canvas/GravityCenter_Marker"));
        Obj("AOI_DomainService", typeof(AOI_DomainService));
        var aoi = Obj("AOI_Canvas", typeof(Canvas), typeof(AOIDisplayController));
        // The AOI canvas is sized to the screen resolution at the moment the scene is built.
        aoi.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        // AOIDisplayController gets a panel prefab made of a RectTransform and an Image.
        aoi.GetComponent<AOIDisplayController>().Set("Panel_Prefab", Prefab("AOI_Panel", typeof(RectTransform), typeof(Image)));
        // Result_Canvas is disabled before its controller is added on the next line.
        Get<Canvas>("Result_Canvas").enabled = false;
        Obj("Result_Canvas", typeof(ResultCanvasController));
        // The timer, defeat counter and crash counter each get their own text on Canvas through a
        // private text field.
        Obj("TimeKeeper", typeof(Preserve_Tower.TimeKeeper)).GetComponent<Preserve_Tower.TimeKeeper>().Set("text_Count", Get<TextMeshProUGUI>("Canvas/Time_txt"));
        Obj("ShootTargetCounter", typeof(ShootTargetCounter)).GetComponent<ShootTargetCounter>().Set("text_Counter", Get<TextMeshProUGUI>("Canvas/Defeat_txt"));
        Obj("TargetCrashConter", typeof(TargetCrashConter)).GetComponent<TargetCrashConter>().Set("text_Counter", Get<TextMeshProUGUI>("Canvas/Crash_txt"));
        Obj("ShooterAtackService", typeof(ShooterAtackService));
        Obj("InGame_BackGround", typeof(InGame_BackGround));

        // 守る塔と、弾と的のプレハブ
        var effect = Prefab("Hit_Effect", typeof(ParticleSystem), typeof(AutoDestroy));
        // The bullet prefab is tagged "bullet" in lower case, while the target prefab below uses
        // "Target".
        var bullet = Prefab("Bullet", typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(Preserve_Tower.bulletController)).Tag("bullet");
        // Bullets move without gravity and are scaled to 0.3 of the default sphere.
        bullet.GetComponent<Rigidbody>().useGravity = false;
        bullet.transform.localScale = Vector3.one * 0.3f;
        var target = Prefab("Target", typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(Preserve_Tower.TargetObjectController), typeof(Preserve_Tower.TargetBreackController)).Tag("Target");
        // Targets are kinematic, so collisions and forces do not move them.
        target.GetComponent<Rigidbody>().isKinematic = true;
        // The target's break controller and the shooter below get the same Hit_Effect prefab,
        // which carries AutoDestroy.
        target.GetComponent<Preserve_Tower.TargetBreackController>().Set("hitEffect_Bullet", effect);
        var shooter = Obj("Shooter", typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), typeof(Preserve_Tower.ShooterObjectController)).Tag("ShootingObject");
        // A trigger collider on a kinematic body reports overlaps without the shooter being pushed
        // or blocking anything.
        shooter.GetComponent<SphereCollider>().isTrigger = true;
        shooter.GetComponent<Rigidbody>().isKinematic = true;
        shooter.GetComponent<Preserve_Tower.ShooterObjectController>().Set("bullet_Prefab", bullet).Set("hitEffect_Shooter", effect);
        // The generator gets the scene's shooter instance and the target prefab.
        Obj("TargetObjectGeneration", typeof(Preserve_Tower.TargetObjectGeneration)).GetComponent<Preserve_Tower.TargetObjectGeneration>()
            .Set("shooting_Object", shooter).Set("target_Object_Prefab", target);

        // キー、ショートカットの画面
        Obj("Comandkey", typeof(AudioSource), typeof(Preserve_Tower.Comandkey)).GetComponent<Preserve_Tower.Comandkey>().Set("SE_Audio", Obj("Comandkey").GetComponent<AudioSource>());
        // The shortcut canvas starts hidden before its menu components are attached.
        Get<Canvas>("Shortcut_Canvas").enabled = false;
        Obj("Shortcut_Canvas", typeof(ShortcutCanvasManager), typeof(AudioSource), typeof(Shortcut.ShortcutMenu)).GetComponent<Shortcut.ShortcutMenu>()
            .Set("Close_Button", Get<Button>("Shortcut_Canvas/Close_Btn"));
        // ShortcutMenu and ShortcutController both sit on Shortcut_Canvas and share its one
        // AudioSource.
        Obj("Shortcut_Canvas", typeof(ShortcutMenu.ShortcutController)).GetComponent<ShortcutMenu.ShortcutController>()
            .Set("SE_Audio", Obj("Shortcut_Canvas").GetComponent<AudioSource>()).Set("ok_Button", Get<Button>("Shortcut_Canvas/OK_Btn"));
    }
}
