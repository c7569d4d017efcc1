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

    static void Scratch()
    {
        var camera = Camera("Main Camera").GetComponent<Camera>();
        Obj("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
        Obj("Select_SE", typeof(AudioSource));
        Obj("BGM", typeof(AudioSource));
        Obj("CountDownVoice", typeof(AudioSource));
        Obj("GazeLinkLine", typeof(LineRenderer), typeof(GazeLinkLine_Create));
        // GazeView と ScratchModeManager の Start が、それを使うものより先に走る
        var gaze = Get<GazeView>("GazeView");
        gaze.image_canvas = Obj("HeatMap_Canvas/HeatMap_Image", typeof(Image));
        gaze.Line_canvas = Obj("HeatMap_Canvas/Line_Image", typeof(Image));
        gaze.Line_canvas.SetActive(false);
        Obj("ScratchModeManager", typeof(AudioSource), typeof(ScratchModeManager));

        // 絵と、それを覆う黒い板 (レイヤー 2 の MeshCollider)
        var picture = Obj("Picture", typeof(MeshFilter), typeof(MeshRenderer), typeof(GetImageFor2D));
        picture.transform.rotation = Quaternion.Euler(-90, 0, 0);
        picture.GetComponent<MeshFilter>().sharedMesh = PlaneMesh();
        picture.GetComponent<GetImageFor2D>().Set("NullImage", Texture("NullImage"));
        var black = Obj("BlackPlane", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(PaintController));
        black.layer = 2;
        black.transform.position = new Vector3(0, 0, -0.01f);
        black.transform.rotation = Quaternion.Euler(-90, 0, 0);
        black.GetComponent<MeshFilter>().sharedMesh = PlaneMesh();
        black.GetComponent<PaintController>().MainCamera = camera;
        black.GetComponent<PaintController>().Set("particles", new[] { Get<ParticleSystem>("Cheer_Particle"), Get<ParticleSystem>("Cheer_Particle_2") });

        // 画面
        Obj("Canvas", typeof(Canvas));
        Obj("Canvas/PixelCountSlider", typeof(Slider), typeof(PixelCountSlider));
        Obj("Canvas/PixelCountSlider/Label", typeof(Text));
        Obj("CountDown_txt", typeof(Text), typeof(CountDownText));
        var brush = Obj("Canvas/BrushSizeSlider", typeof(Slider), typeof(BrushSizeSlider));
        Range("Canvas/BrushSizeSlider", 0.5f, 3).value = 1;
        Obj("Canvas/BrushSizeSlider/NumberOfBrushSize_txt", typeof(Text));
        brush.GetComponent<Slider>().onValueChanged.AddListener(f => brush.GetComponent<BrushSizeSlider>().ValueChanged());
        var smoothing = Obj("Canvas/AntiAliasingToggle", typeof(Toggle), typeof(AntiAliasingToggle));
        smoothing.GetComponent<Toggle>().onValueChanged.AddListener(on => smoothing.GetComponent<AntiAliasingToggle>().ValueChanged());
        var heat = Obj("Canvas/HeatMapToggle", typeof(Toggle), typeof(HeatMapToggle));
        heat.GetComponent<Toggle>().onValueChanged.AddListener(on => heat.GetComponent<HeatMapToggle>().ToggleChanged());
        heat.GetComponent<HeatMapToggle>().HeatMapCanvas = Obj("HeatMap_Canvas", typeof(Canvas));

        var manager = Obj("ScratchModeManager", typeof(AudioSource), typeof(ScratchModeManager)).GetComponent<ScratchModeManager>();
        manager.TotalTimeText = Get<Text>("Canvas/TotalTime_txt");
        manager.TimeDifferenceText = Get<Text>("Canvas/TimeDifference_txt");
        manager.HeatMapToggle = heat;
        var times = new TextMeshProUGUI[8];
        for (int i = 0; i < 8; i++) times[i] = Get<TextMeshProUGUI>("Canvas/Times/Time_" + (i + 1) * 10);
        manager.Set("texts_Time", times).Set("text_Time_High_Parcent", Get<TextMeshProUGUI>("Canvas/Times/Time_90"))
            .Set("text_Time_Full", Get<TextMeshProUGUI>("Canvas/Times/Time_Full")).Set("text_Mode", Get<TextMeshProUGUI>("Canvas/Mode_txt"))
            .Set("black_Image_Renderer", black.GetComponent<MeshRenderer>()).Set("button_Stop", Get<Button>("Canvas/Stop_Btn"))
            .Set("Shortcut_Canvas", Get<Canvas>("Shortcut_Canvas"));
        Get<Canvas>("Shortcut_Canvas").enabled = false;
        ResultButtons();
        manager.TitleBtn = Obj("Canvas/Title_btn").Off(); manager.RstBtn = Obj("Canvas/Rst_btn").Off(); manager.ExitBtn = Obj("Canvas/Exit_btn").Off();

    }
}
