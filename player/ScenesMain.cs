// The player's MainScene (Panel and Crush modes) and its two result scenes.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>
    /// MainScene builds the shooting scene. It adds the aim objects and the game manager with
    /// target creation, then floors, walls and a back wall. The HUD and buttons follow, then the
    /// target sets for Next_Panels and four reload buttons. Last come four player rigs, each with
    /// its own beam and wave prefab, and the ray shot that uses the shared beam gauge.
    /// </summary>
    static void MainScene()
    {
        // The camera is kept as a GameObject: its transform feeds MouseTgt, the targets and the
        // reloads, and the object itself goes to RayShot.
        var camera = Camera("Main Camera");
        Obj("Select_SE", typeof(AudioSource));
        Obj("BGM", typeof(AudioSource));
        Obj("Beam_SE", typeof(AudioSource));

        // 照準: 視線の先 (AIM_Point) と、その奥
        var aim = Obj("AIM_Point", typeof(AIM));
        Obj("Back_AIM", typeof(Back_AIM));
        // MouseTgt starts at the camera position; RayShot is built as its child further down.
        Obj("MouseTgt", typeof(MouseTgt)).transform.position = camera.transform.position;

        // ゲームの進行
        // Create_Target の Start が的の数と時間を決めてから Game_Manager の Start が読む
        var manager = Obj("Game_manager", typeof(Create_Target), typeof(Image_Load), typeof(Game_Manager), typeof(AudioSource), typeof(SE_Controller));
        var gm = manager.GetComponent<Game_Manager>();
        // These five stage keys match the STAGE_1 to STAGE_5 entries in Localize._localizeData.
        gm.Set("key_StageName", new[] { "STAGE_1", "STAGE_2", "STAGE_3", "STAGE_4", "STAGE_5" });
        gm.SE = Obj("Game_manager/SE", typeof(AudioSource)).GetComponent<AudioSource>();
        gm.Key_Setting_Btn = Obj("Canvas/Key_Setting_Btn", typeof(Image), typeof(Button), typeof(Key_Setting_Btn));
        // The settings button calls Key_Setting_Btn.Click on the component on that same button.
        Click("Canvas/Key_Setting_Btn", gm.Key_Setting_Btn.GetComponent<Key_Setting_Btn>().Click);
        Obj("Key_Setting_Canvas", typeof(Canvas));
        Obj("Create_Floor", typeof(Create_Floor));
        // 床は段ごとの薄い板、壁は列のあいだの薄い仕切り
        var floor = Prefab("Floor", typeof(BoxCollider)).Tag("Floor");
        // Each floor collider is a 40-unit-wide strip only 0.02 thick, and each wall is a
        // 20-unit-tall strip of the same thickness.
        floor.GetComponent<BoxCollider>().size = new Vector3(40, 0.02f, 0.02f);
        var wall = Prefab("Wall", typeof(BoxCollider)).Tag("Wall");
        wall.GetComponent<BoxCollider>().size = new Vector3(0.02f, 20, 0.02f);
        // Create_Floor gets both prefabs; the scene itself places no floor or wall instances here.
        Obj("Create_Floor").GetComponent<Create_Floor>().Floor = floor;
        Obj("Create_Floor").GetComponent<Create_Floor>().Wall = wall;
        // 的の奥の壁 (当たったコインを遅くする) と、その下の地面 (落ちてきたコインを消す)
        Obj("Back_Wall", typeof(BoxCollider)).Tag("Back_Wall").transform.position = new Vector3(0, 0, 14);
        // The back wall is an 80 x 60 x 4 box centred at z = 14.
        Get<BoxCollider>("Back_Wall").size = new Vector3(80, 60, 4);
        Obj("Ground", typeof(BoxCollider)).Tag("Floor").transform.position = new Vector3(0, -12, 20);
        // The ground is a 120 x 2 x 120 box at y = -12 and carries the same "Floor" tag as the
        // floor strips.
        Get<BoxCollider>("Ground").size = new Vector3(120, 2, 120);
        Obj("Explain_ShortCutKey", typeof(Explain_ShortCutKey)).GetComponent<Explain_ShortCutKey>().Set("Explain_Image", Get<Canvas>("Explain_Image"));
        // The shortcut explanation canvas starts hidden.
        Get<Canvas>("Explain_Image").enabled = false;
        Obj("GazeLinkLine", typeof(LineRenderer), typeof(GazeLinkLine_Create));
        var gaze = Get<GazeView>("GazeView");
        gaze.image_canvas = Obj("HeatMap_Canvas/HeatMap_Image", typeof(Image));
        gaze.Line_canvas = Obj("HeatMap_Canvas/Line_Image", typeof(Image));
        gaze.Line_canvas.SetActive(false);
        Obj("Image_Canvas/Image", typeof(Image));
        // The fade overlay starts black with alpha 0, so it is fully transparent.
        Obj("Fade_Canvas", typeof(Canvas), typeof(Image), typeof(Fade_Controller)).GetComponent<Image>().color = new Color(0, 0, 0, 0);

        // 画面の文字とボタン
        Obj("Canvas", typeof(Canvas));
        // Seven plain Text labels are created under Canvas by name.
        foreach (var t in new[] { "Timer", "Score_txt", "Debug_txt", "Shoot_down_txt", "Finish_txt", "Counts_txt", "Time_txt" }) Obj("Canvas/" + t, typeof(Text));
        Obj("Canvas/Stage_txt", typeof(TextMeshProUGUI));
        Obj("Canvas/Debug_Back", typeof(Image));
        Obj("Canvas/Reload_Image", typeof(Text), typeof(Text_Enabled));
        Obj("Canvas/Count_Down", typeof(Text), typeof(AudioSource), typeof(Count_Down));
        Obj("Canvas/Destroy_Text", typeof(Text), typeof(Destroy_Text));
        foreach (var b in new[] { "Title_btn", "Rst_btn", "Exit_btn" }) Obj("Canvas/" + b, typeof(Image), typeof(Button));
        // The result button is passed through Off before it is stored in crashscene_nextscene_btn.
        gm.Set("crashscene_nextscene_btn", Obj("Canvas/Result_Btn", typeof(Image), typeof(Button)).Off());
        // The Next button goes through Dwell for Next_Panels, and a click calls
        // Next_Panels.Rst_Btn as well.
        var next = Dwell<Next_Panels>("Canvas/Next_Btn").GetComponent<Next_Panels>();
        Click("Canvas/Next_Btn", next.Rst_Btn);
        Obj("Canvas/Next_Btn/Text", typeof(Text));
        var exit = Dwell<Exit_Panel_Mode_Btn>("Canvas/Exit_Panel_Mode_Btn").GetComponent<Exit_Panel_Mode_Btn>();
        Click("Canvas/Exit_Panel_Mode_Btn", exit.Exit);

        // 的: コインと風船、段階ごとの大きさ
        Targets(manager.GetComponent<Create_Target>(), camera.transform);
        // Four of Next_Panels' entries come from Create_Target's fields read after Targets:
        // original, Target2 as L, Target as SS, and S_BalloonTarget as SS balloon. The M and S
        // coins and the L, M and S balloons are built here.
        var create = manager.GetComponent<Create_Target>();
        next.Origin_Panel = create.original;
        next.L_Panel = create.Target2; next.SS_Panel = create.Target;
        next.M_Panel = Coin("M_Target", camera.transform); next.S_Panel = Coin("S_Target", camera.transform);
        next.L_Balloon = Balloon("L_TargetBalloon"); next.M_Balloon = Balloon("M_TargetBalloon");
        next.S_Balloon = Balloon("S_TargetBalloon"); next.SS_Balloon = create.S_BalloonTarget;

        // リロードのボタンとゲージ
        var effect = Prefab("Reload_Effect", typeof(ParticleSystem), typeof(Destroy_Gameobject));
        // There are four reload buttons.
        var reloads = new Reload[4];
        for (int i = 0; i < 4; i++)
        {
            // The suffix follows Unity's duplicate naming: i = 0 gives "Canvas/Button", and i = 2
            // gives "Canvas/Button (2)" with gauge "Canvas/Canvas (2)".
            string suffix = i == 0 ? "" : " (" + i + ")";
            var reload = reloads[i] = Obj("Canvas/Button" + suffix, typeof(Image), typeof(Button), typeof(AudioSource), typeof(Reload)).GetComponent<Reload>();
            Click("Canvas/Button" + suffix, reload.Bullet_Reload);
            reload.Guage = Obj("Canvas/Canvas" + suffix, typeof(Image), typeof(Guage_Enabled)).GetComponent<Image>();
            // Guage and Guage_Ground point at the same Image.
            reload.Guage_Ground = reload.Guage;
            // Every reload shares one Reload_Effect prefab.
            reload.Reload_Effect = effect;
            reload.SAR = camera.transform;
        }

        // The beam gauge runs from 0 to 5; the same slider goes to RayShot and to every player's
        // Bullet_Set.
        Range("Canvas/Beam_Gauge", 0, 5);

        // 4 人のプレイヤー: 銃、キャラクター 2 人、もう 1 人。なしのときは視線の向きの RayShot の Ray
        Player("Lazer_Gun", typeof(Rotate_Gun), aim.transform);
        // The three characters use Rotate_for_AI and so also get facial components, while
        // Lazer_Gun uses Rotate_Gun; all four turn toward the same AIM_Point.
        Player("Ai_Chan", typeof(Rotate_for_AI), aim.transform);
        Player("NojaOji", typeof(Rotate_for_AI), aim.transform);
        Player("Kagamine_Ren", typeof(Rotate_for_AI), aim.transform);
        // RayShot is tagged "Bullet", the same tag as every player's beam prefab.
        var ray = Obj("MouseTgt/RayShot", typeof(RayShot), typeof(ParticleSystem), typeof(Play_Particle)).Tag("Bullet");
        // 爆発: 粒子が終わると消える
        var explosion = Prefab("Ray_Explosion", typeof(ParticleSystem), typeof(ExplosionController));
        var burst = explosion.GetComponent<ParticleSystem>();
        // The explosion prefab plays on spawn, runs once for 1 second without looping, and
        // ExplosionController is handed that same system.
        burst.playOnAwake = true;
        // ParticleSystem.main is a struct over the system, so setting loop and duration on this
        // copy still changes the system.
        var main = burst.main;
        main.loop = false;
        main.duration = 1;
        explosion.GetComponent<ExplosionController>().Set("particleSystems", new[] { burst });
        ray.GetComponent<RayShot>().Set("main_Camera", camera).Set("slider", Get<Slider>("Canvas/Beam_Gauge")).Set("Explosion_Effect", explosion);
        foreach (var r in reloads)
        {
            // Every reload button gets all four player roots; Kagamine_Ren is stored as None_Boss.
            r.Lazer_Gun_Boss = Obj("Lazer_Gun"); r.Ai_Chan_Boss = Obj("Ai_Chan"); r.Noja_Boss = Obj("NojaOji"); r.None_Boss = Obj("Kagamine_Ren");
        }
        gm.Lazer_Gun = Obj("Lazer_Gun"); gm.Ai_Chan = Obj("Ai_Chan"); gm.NojaOji = Obj("NojaOji"); gm.Kagamine_Ren = Obj("Kagamine_Ren");
        // The four shot-sound AudioSources are set into gm fields with the same names.
        foreach (var s in new[] { "Shot_Sound", "Shot_Sound_Ai", "Shot_Sound_Noja", "Shot_Sound_Ren" }) gm.Set(s, Obj(s, typeof(AudioSource)));
        gm.BGM = Obj("BGM").GetComponent<AudioSource>();
        gm.Beam_SE = Obj("Beam_SE").GetComponent<AudioSource>();
    }


    /// <summary>プレイヤー 1 人: 銃口 (Bullet_Set とビームのプレハブ) と、向きを変える本体</summary>
    static void Player(string name, Type rotate, Transform aim)
    {
        // ビームは銃口 (ルート) の BeamParam を見る
        var root = Obj(name, typeof(Move_Position), typeof(Bullet_Set), typeof(BeamParam), typeof(AudioSource), typeof(LookAtAIM));
        // カメラのそばの下: 銃口から照準へのビームが、見ている的に当たる
        root.transform.position = new Vector3(0, -3, -6);
        // The rotation component is whatever type the caller passed: Rotate_Gun for the gun, or
        // Rotate_for_AI for the characters.
        var body = Obj(name + "/Body", rotate, typeof(Animator), typeof(Animation), typeof(Animation_controller), typeof(HeadLookController), typeof(Recoil_Motion));
        // 表情はキャラクターだけ
        if (rotate == typeof(Rotate_for_AI)) Obj(name + "/Body", typeof(FaceExpression), typeof(Facial_Update));
        // GetComponent(rotate) fetches that same type, and its AIM and Reload fields get the aim
        // point and the Body/Safety object.
        body.GetComponent(rotate).Set("AIM", aim).Set("Reload", Obj(name + "/Body/Safety"));
        // Animation_controller is pointed at the body object it sits on.
        body.GetComponent<Animation_controller>().This_Object = body;
        Obj(name + "/Body/Hair", typeof(Yuremono.YureWind));
        // 髪の骨 1 本と、その先
        Obj(name + "/Body/Hair/Bone/Tip").transform.localPosition = new Vector3(0, -0.3f, 0);
        Get<Yuremono.YureBone>(name + "/Body/Hair/Bone").child = Obj(name + "/Body/Hair/Bone/Tip").transform;
        root.GetComponent<LookAtAIM>().Set("AIMPos", aim);
        var set = root.GetComponent<Bullet_Set>();
        // Every player's Bullet_Set shares the one beam gauge slider.
        set.slider = Get<Slider>("Canvas/Beam_Gauge");
        // Beam and wave prefabs are named after the player, for example "Ai_Chan_Beam" and
        // "Ai_Chan_Wave".
        set.Shot2 = Beam(name + "_Beam");
        set.Wave = Wave(name + "_Wave");
    }

    /// <summary>
    /// The beam prefab has bGero set and three children: a coloured line, a flash with a light and
    /// random rotation, and a coloured particle system.
    /// </summary>
    static GameObject Beam(string name)
    {
        var beam = Prefab(name, typeof(BeamParam), typeof(ParticleSystem), typeof(Play_Particle)).Tag("Bullet");
        beam.GetComponent<BeamParam>().bGero = true;
        beam.Child("Line", typeof(LineRenderer), typeof(BeamLine), typeof(GetColor_BeamLine), typeof(ShotParticle_Scale));
        beam.Child("Flash", typeof(SpriteRenderer), typeof(Light), typeof(Flash), typeof(GetColor_Flash), typeof(RandomRotate));
        beam.Child("Particle", typeof(ParticleSystem), typeof(GetColor_Particle));
        return beam;
    }

    static GameObject Wave(string name)
    {
        // The wave prefab builds its own line mesh and carries AutoDestroy, like the hit effects
        // in the asteroid scene.
        var wave = Prefab(name, typeof(MeshFilter), typeof(MeshRenderer), typeof(BeamWave), typeof(Create_MyLineMesh), typeof(BM_WaveEffect), typeof(AutoDestroy));
        return wave;
    }
}

static partial class Scenes
{
    /// <summary>タイトル・リスタート・終了のボタン (1 秒見るか、T R E)</summary>
    static void ResultButtons()
    {
        // Each button gets an AudioSource plus a component whose type has the same name as the
        // button, and a click calls that component's handler.
        Click("Canvas/Title_btn", Obj("Canvas/Title_btn", typeof(AudioSource), typeof(Title_btn)).GetComponent<Title_btn>().TitleScene);
        Click("Canvas/Rst_btn", Obj("Canvas/Rst_btn", typeof(AudioSource), typeof(Rst_btn)).GetComponent<Rst_btn>().Rst_Btn);
        Click("Canvas/Exit_btn", Obj("Canvas/Exit_btn", typeof(AudioSource), typeof(Exit_btn)).GetComponent<Exit_btn>().Exit);
        foreach (var b in new[] { "Title_btn", "Rst_btn", "Exit_btn" })
            Obj("Canvas/" + b).GetComponent(Type.GetType(b + ", Assembly-CSharp")).Set("slider", Get<Slider>("Canvas/" + b + "/Gauge"));
    }

    /// <summary>
    /// Result builds the score result scene: its texts, Result_Manager with crackers and BGM, the
    /// three shared buttons, and HeatMap's canvases.
    /// </summary>
    static void Result()
    {
        Camera("Main Camera");
        Obj("Canvas", typeof(Canvas));
        foreach (var t in new[] { "High_Score", "Score", "Comment", "Total_Time" }) Obj("Canvas/" + t, typeof(Text));
        var result = Obj("Result_Manager", typeof(AudioSource), typeof(Result_Manager)).GetComponent<Result_Manager>();
        result.Set("total_time_text", Get<Text>("Canvas/Total_Time"));
        result.Cracker = Get<ParticleSystem>("Cracker"); result.Cracker2 = Get<ParticleSystem>("Cracker2");
        result.BGM = Get<AudioSource>("BGM");
        ResultButtons();
        // HeatMap gets the main canvas, a separate heat-map canvas and the image drawn on it.
        var map = Get<HeatMap>("HeatMap");
        map.Canvas = Obj("Canvas");
        map.Image_Canvas = Obj("HeatMap_Canvas", typeof(Canvas));
        map.HeatMap_Image = Obj("HeatMap_Canvas/HeatMap_Image", typeof(Image));
    }

    /// <summary>
    /// PanelResult builds the panel-mode result scene: four texts, crackers, BGM, the select sound
    /// and the shared buttons.
    /// </summary>
    static void PanelResult()
    {
        Camera("Main Camera");
        Obj("Canvas", typeof(Canvas));
        var result = Obj("Panel_Mode_Result_Manager", typeof(AudioSource), typeof(Panel_Mode_Result_Manager)).GetComponent<Panel_Mode_Result_Manager>();
        result.Comment_txt = Obj("Canvas/Comment_txt", typeof(Text));
        result.Result_txt = Obj("Canvas/Result_txt", typeof(Text));
        result.You_Have_txt = Obj("Canvas/You_Have_txt", typeof(Text));
        result.Score_txt = Obj("Canvas/Score_txt", typeof(Text));
        result.Cracker = Get<ParticleSystem>("Cracker"); result.Cracker2 = Get<ParticleSystem>("Cracker2");
        result.BGM = Get<AudioSource>("BGM"); result.Select_SE = Get<AudioSource>("Select_SE");
        ResultButtons();
    }
}
