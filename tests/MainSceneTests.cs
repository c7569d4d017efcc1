/*
 * Plays MainScene end to end through Game, with one player run per scenario, and checks the show
 * answers that the player prints. Each test presses a key such as 2 or 3 on the title, sometimes
 * after clicking gun and bullet buttons. It then steers the gaze with mouse commands in screen
 * pixels and moves time forward with frames and wait. GazeOverPanelGrid turns the world positions
 * of the first stage's targets into such pixels, and Commands splices those generated lines into a
 * scenario. Game.Shown and Game.ShownAll find each answer by the last path segment, so
 * Canvas/Timer is read as Timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>MainScene and its result scenes, played from the title.</summary>
public class MainSceneTests
{
    /// <summary>Gaze commands that visit each target of the first stage's 15x11 grid at 16:10.</summary>
    static IEnumerable<string> GazeOverPanelGrid()
    {
        // The mapping treats the targets as lying on a plane 16 units away, seen with a 60 degree
        // vertical view (half angle 30, hence tan(pi/6)). At that depth the visible half height is
        // t*d, about 9.238, and the half width is that times 16/10.
        double t = Math.Tan(Math.PI / 6), d = 16;
        // There are 165 targets: 15 columns from x -11.2 to 11.2 in steps of 1.6, and 11 rows from
        // y 8.32 down to -6.78 in steps of 1.51.
        for (int i = 0; i < 165; i++)
        {
            double x = (i % 15) * 1.6 - 11.2, y = -(i / 15) * 1.51 + 8.32;
            // Each world point goes to the range -1..1 and then to pixels of a 1920x1200 screen.
            // For i = 0, x -11.2 gives (-0.7578+1)/2*1920 ≈ 233 and y 8.32 gives (0.9007+1)/2*1200
            // ≈ 1140, so the first command is mouse 233 1140.
            yield return $"mouse {(x / (t * d * 16 / 10) + 1) / 2 * 1920:F0} {(y / (t * d) + 1) / 2 * 1200:F0}";
            yield return "frames 2";
        }
    }

    /// <summary>
    /// Flattens single commands and command sequences into one array, keeping their order. A part
    /// that is neither a string nor an IEnumerable&lt;string&gt; fails the cast with
    /// InvalidCastException.
    /// </summary>
    static string[] Commands(params object[] parts) =>
        parts.SelectMany(p => p is string s ? new[] { s } : (IEnumerable<string>)p).ToArray();

    [Fact]
    public void PanelModeWithBalloonsClearsAStageGoesNextAndEndsInTheResult()
    {
        using (var game = new Game())
        {
            // The screen size passed here must match the 1920x1200 that GazeOverPanelGrid computes
            // its pixels for, or the sweep misses the targets.
            string output = game.Play("-screen-width 1920 -screen-height 1200", Commands("frames 3", "click Canvas/TargetBtn/Balloon_Btn", "click Canvas/Gun_Type/None_Btn",
                "click Canvas/BulletBtn/Infinity_Btn", "key 2", "frames 3", "show Canvas/Timer", "wait 6", GazeOverPanelGrid(), "frames 5",
                "show Canvas/Counts_txt", "show Canvas/Finish_txt", "show Canvas/Next_Btn",
                "key n", "frames 5", "show Canvas/Counts_txt", "show Canvas/Destroy_Text", "show Canvas/Timer", "wait 6", "show Canvas/Stage_txt",
                "key e", "frames 3", "show Canvas/Finish_txt", "click Canvas/Result_Btn", "wait 3", "scene",
                "wait 7", "show Canvas/Result_txt", "show Canvas/Comment_txt", "quit"));
            // The first Timer answer comes from stage one and the second from the stage after key
            // n, so the time limit goes from 40.0s to 50.0s.
            Assert.Contains("text=\"40.0s\"", Game.ShownAll(output, "Timer")[0]);
            Assert.Contains("text=\"50.0s\"", Game.ShownAll(output, "Timer")[1]);
            string[] counts = Game.ShownAll(output, "Counts_txt");
            // Sweeping every grid point counts all 165 targets. The second Counts_txt answer,
            // taken after key n, starts over at 0.
            Assert.Contains(" 165 / 165\"", counts[0]);
            // Any single word followed by ! passes as the stage-clear text, unlike the fixed
            // Finish! that key e gives later.
            Assert.Matches("text=\"\\w+!\"", Game.ShownAll(output, "Finish_txt")[0]);
            Assert.Contains("active=True", Game.Shown(output, "Next_Btn"));
            Assert.Contains(" 0 / 165\"", counts[1]);
            Assert.Matches("active=True .* enabled=True", Game.Shown(output, "Destroy_Text"));
            // Six seconds into stage two the label reads 2/ 5, with the space exactly as the
            // player prints it.
            Assert.Contains("text=\"2/ 5\"", Game.Shown(output, "Stage_txt"));
            Assert.Contains("text=\"Finish!\"", Game.ShownAll(output, "Finish_txt")[1]);
            Assert.Contains("> scene Panel_Mode_ResultScene", output);
            Assert.Contains("text=\"STAGE 1\"", Game.Shown(output, "Result_txt"));
        }
    }

    [Fact]
    public void TheGazedCoinFallsUnderTheGunsBeamOrTheRayAndGoes()
    {
        using (var game = new Game())
        {
            // 左上のコイン (-14.4, 8.32) を見る: 当たって奥の壁で遅くなり、地面で消えると、次のコインが最初に見つかる
            string output = game.Play("", "frames 3", "key 2", "frames 3", "mouse 118 1026", "wait 9", "show Target(Clone)", "show Canvas/Counts_txt", "quit");
            // The mouse 118 1026 above fits a 1920x1080 screen under the same projection as
            // GazeOverPanelGrid: x -14.4 gives (-0.8769+1)/2*1920 ≈ 118, and y 8.32 gives
            // (0.9007+1)/2*1080 ≈ 1026.
            Assert.Contains("position=(-12.0, 8.3, 6.0)", Game.Shown(output, "Target(Clone)"));
            // At this screen size the stage has 91 targets, against 165 at 1920x1200, and the
            // gazed coin adds one to the count.
            Assert.Contains(" 1 / 91\"", Game.Shown(output, "Counts_txt"));
            // A second run in the same copied folder repeats the count with the None gun, gazing
            // at pixel 960 624, a little above the middle of a 1080 high screen.
            output = game.Play("", "frames 3", "click Canvas/Gun_Type/None_Btn", "key 2", "frames 3", "mouse 960 624", "wait 7", "show Canvas/Counts_txt", "quit");
            Assert.Contains(" 1 / 91\"", Game.Shown(output, "Counts_txt"));
        }
    }

    [Fact]
    public void CrushModeUsesStageFiveAndEndsInTheResultScene()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "key 3", "frames 3", "show Canvas/Counts_txt", "show Canvas/Shoot_down_txt", "mouse 960 540", "wait 8",
                "key e", "frames 3", "click Canvas/Result_Btn", "wait 3", "scene", "wait 4", "show Canvas/Score", "show Canvas/Comment", "quit");
            // Key 3 leads to 1980 targets and an 80.0s limit in the HUD text.
            Assert.Contains(" 0 / 1980\"", Game.Shown(output, "Counts_txt"));
            Assert.Contains("text=\"Keep break out within 80.0s!\"", Game.Shown(output, "Shoot_down_txt"));
            Assert.Contains("> scene ResultScene", output);
            // The score must be a whole number from 1 up, followed by a space and !.
            Assert.Matches("text=\"[1-9][0-9]* !\"", Game.Shown(output, "Score"));
            Assert.Contains("text=\"You still have a ways to go.\"", Game.Shown(output, "Comment"));
        }
    }

    [Fact]
    public void LimitedBeamRunsOutAndAGazedReloadButtonRefillsIt()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "key 2", "frames 3", "wait 11", "show Canvas/Button", "show Canvas/Canvas", "show Canvas/Reload_Image",
                "show Canvas/Beam_Gauge", "hover Canvas/Button", "wait 0.6", "show Lazer_Gun/Body/Safety", "leave Canvas/Button", "wait 2.5", "show Canvas/Beam_Gauge", "show Canvas/Reload_Image", "show Reload_Effect(Clone)", "wait 0.5", "show Reload_Effect(Clone)", "quit");
            // After eleven seconds of play with no bullet button clicked, the gauge reads 0 and
            // the reload button, its canvas and Reload_Image appear.
            Assert.Contains("enabled=True", Game.ShownAll(output, "Button")[0]);
            Assert.Contains("active=True", Game.Shown(output, "Canvas"));
            Assert.Contains("active=True", Game.ShownAll(output, "Reload_Image")[0]);
            string[] gauge = Game.ShownAll(output, "Beam_Gauge");
            Assert.Contains("value=0 ", gauge[0]);
            // After a 0.6 s hover on the reload button and 2.5 more seconds, the gauge is back in
            // the 4.x range and Reload_Image is hidden again.
            Assert.Matches("value=4\\.", gauge[1]);
            Assert.Contains("active=False", Game.ShownAll(output, "Reload_Image")[1]);
            // During the reload the gun's Safety part sits at local z -0.08.
            Assert.Contains("local=(0.00, 0.00, -0.08)", Game.Shown(output, "Safety"));
            Assert.Contains("Reload_Effect(Clone) active=True", output);
            // The Reload_Effect clone exists right after the refill and is gone 0.5 s later, which
            // the player reports as a no object error.
            Assert.Contains("> error: no object Reload_Effect(Clone)", output);
        }
        // None は RayShot のレイだけで撃つ: 弾切れとリロードの後もビームがまた減っていく
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "click Canvas/Gun_Type/None_Btn", "click Canvas/BulletBtn/Limited_Btn", "key 2", "mouse 960 540",
                "wait 10.5", "click Canvas/Button", "wait 3.5", "show Canvas/Beam_Gauge", "quit");
            // The pattern takes one digit from 0 to 4 followed by a point or a space, so any value
            // under 5 passes and 10 or more fails.
            Assert.Matches("value=[0-4][. ]", Game.Shown(output, "Beam_Gauge"));
        }
    }

    [Fact]
    public void ResultScreenRevealsTheScoreSavesTheHighScoreAndItsButtonsWork()
    {
        using (var game = new Game())
        {
            // 前の回の小さな記録がいくつも残っていても、この回のヒートマップを見せる
            Directory.CreateDirectory(game.Path_("YOUR_RECORD"));
            // Writes three 8x8 _HM images. The 1920x1080 check on HeatMap_Image below tells them
            // apart from this run's full-screen image.
            for (int i = 1; i <= 3; i++)
                using (var old = new System.Drawing.Bitmap(8, 8)) old.Save(game.Path_($"YOUR_RECORD/2020010{i}_000000_HM.png"));
            string output = game.Play("", "frames 3", "key 3", "frames 3", "mouse 960 540", "wait 8", "key e", "frames 3",
                "click Canvas/Result_Btn", "wait 3", "wait 0.5", "show Canvas/Score", "show HeatMap_Canvas/HeatMap_Image", "wait 3", "show Canvas/Score",
                "hover Canvas/Rst_btn", "wait 1.2", "scene", "quit");
            string[] score = Game.ShownAll(output, "Score");
            // The score is still hidden 3.5 s after the result click and is shown three seconds
            // later.
            Assert.Contains("active=False", score[0]);
            Assert.Contains("active=True", score[1]);
            Assert.Contains("> scene MainScene", output);
            // The saved HIGH SCORE file must hold something other than 0 after one scored run.
            Assert.NotEqual("0", game.Saved("HIGH SCORE"));
            Assert.Contains("sprite=1920x1080", Game.Shown(output, "HeatMap_Image"));
        }
    }

    [Fact]
    public void AStageEndWritesTheGazeCsvAndHeatMapImages()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "key 2", "frames 3", "wait 6", "mouse 100 100", "wait 1", "mouse 1800 900", "wait 1",
                "key e", "frames 10", "wait 60", "show HeatMap_Canvas/HeatMap_Image", "quit");
            Assert.Contains("active=True", Game.Shown(output, "HeatMap_Image"));
            var csv = Directory.GetFiles(game.Path_("YOUR_RECORD"), "*.csv").Single();
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("Option", lines[0]);
            Assert.StartsWith("PanelMode,40,", lines[2]);
            Assert.Equal("GameTime,Gaze_X,Gaze_Y", lines[6]);
            Assert.Contains(lines.Skip(7), l => l.EndsWith(",100,100"));
            Assert.Contains(lines.Skip(7), l => l.EndsWith(",1800,900"));
            string name = Path.GetFileNameWithoutExtension(csv);
            // Both images share the CSV's base name, with the suffixes _HM and _Line.
            Assert.True(File.Exists(game.Path_("YOUR_RECORD/" + name + "_HM.png")));
            Assert.True(File.Exists(game.Path_("YOUR_RECORD/" + name + "_Line.png")));
        }
    }

    [Fact]
    public void KeysInPlay()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "key 2", "frames 3", "click Canvas/Key_Setting_Btn", "show Key_Setting_Canvas", "key m", "cursor", "key q", "show Canvas/Key_Setting_Btn", "key d", "frames 1",
                "show Canvas/Debug_Back", "show Canvas/Debug_txt", "key b", "show BGM", "show GazeLinkLine", "key g", "show GazeLinkLine",
                "key c", "show Capture/Capture_Canvas/Shutter_Image", "wait 0.5", "key p", "show Explain_Image", "key e", "frames 2", "show Canvas/Finish_txt", "key t", "wait 2", "scene", "quit");
            // The answers follow the key order: the key setting canvas opens, m hides the cursor,
            // q hides the key setting button, d shows the debug panel with a zero drop counter, b
            // mutes the BGM, and g turns the gaze link line on.
            Assert.Contains("active=True", Game.Shown(output, "Key_Setting_Canvas"));
            Assert.Contains("> cursor visible=False", output);
            Assert.Contains("active=False", Game.Shown(output, "Key_Setting_Btn"));
            Assert.Contains("active=True", Game.Shown(output, "Debug_Back"));
            Assert.Contains("Drop_Counter: 0", Game.Shown(output, "Debug_txt"));
            Assert.Contains("volume=0", Game.Shown(output, "BGM"));
            string[] line = Game.ShownAll(output, "GazeLinkLine");
            Assert.Contains("line=False", line[0]);
            Assert.Contains("line=True", line[1]);
            // Key c saves exactly one screenshot png and shows the shutter image, p puts
            // Explain_Image on a canvas, e shows Finish!, and t returns to the title.
            Assert.Single(Directory.GetFiles(game.Path_("YOUR_RECORD/ScreenShot"), "*.png"));
            Assert.Contains("enabled=True", Game.Shown(output, "Shutter_Image"));
            Assert.Contains("canvas=True", Game.Shown(output, "Explain_Image"));
            Assert.Contains("text=\"Finish!\"", Game.Shown(output, "Finish_txt"));
            Assert.Contains("> scene TitleScene", output);
            // A second run presses r during play, and the scene list then names MainScene twice.
            output = game.Play("", "frames 3", "key 2", "frames 3", "key r", "wait 2", "quit");
            Assert.Contains("Scenes: MainScene, MainScene", output);
        }
    }

    [Fact]
    public void AimFollowsTheGazeAndThePlayerTurnsToIt()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "click Canvas/Gun_Type/Ai_Chan_Btn", "key 2", "frames 3", "show Lazer_Gun", "mouse 960 540", "frames 2", "show AIM_Point",
                "show Ai_Chan", "mouse 1800 1000", "frames 2", "show AIM_Point", "show Ai_Chan", "wait 6", "show Ai_Chan/Body/Hair/Bone", "quit");
            // Choosing the Ai_Chan gun hides Lazer_Gun.
            Assert.Contains("active=False", Game.Shown(output, "Lazer_Gun"));
            string[] aim = Game.ShownAll(output, "AIM_Point"), body = Game.ShownAll(output, "Ai_Chan");
            // A gaze at the screen center puts the aim at x 0 and y 0, depth 7.5. A gaze near the
            // upper right corner moves it to about x 15 and y 8 at the same depth, and Ai_Chan's
            // rotation changes with it.
            Assert.Contains("position=(0.0, 0.0, 7.5)", aim[0]);
            Assert.Matches("position=\\(15\\.[0-9], 8\\.[0-9], 7\\.5\\)", aim[1]);
            Assert.NotEqual(body[0].Substring(body[0].IndexOf("rotation=")), body[1].Substring(body[1].IndexOf("rotation=")));
            // A log line containing Shot. : must appear within the six seconds waited.
            Assert.Contains("Shot. :", output);
            Assert.Contains("rotation=", Game.Shown(output, "Bone"));
        }
    }

    [Fact]
    public void BeamAndWaveSpawnAndTheWaveRemovesItself()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "key 2", "frames 3", "mouse 960 540", "wait 4.95", "show Lazer_Gun/Lazer_Gun_Beam(Clone)/Flash", "wait 0.25", "show Lazer_Gun", "show Lazer_Gun_Wave(Clone)",
                "show Lazer_Gun/Lazer_Gun_Beam(Clone)/Line", "wait 3", "show Lazer_Gun_Wave(Clone)", "wait 3", "show Lazer_Gun", "quit");
            // The beam clone's Flash is turned about z only.
            Assert.Contains("rotation=(0.0, 0.0, ", Game.Shown(output, "Flash"));
            string[] gun = Game.ShownAll(output, "Lazer_Gun");
            // The beam is a child of Lazer_Gun at 4.95 s and is gone 0.25 s later, when a wave
            // clone exists with a two-point line. Three seconds after that the wave is gone too.
            Assert.Contains("Lazer_Gun_Beam(Clone)", gun[0]);
            Assert.DoesNotContain("Lazer_Gun_Beam(Clone)", gun[1]);
            Assert.Contains("Lazer_Gun_Wave(Clone) active=True", output);
            Assert.Contains("line=True points=2", Game.Shown(output, "Line"));
            Assert.Contains("> error: no object Lazer_Gun_Wave(Clone)", output);
            // With the None gun, the ray's explosion clone appears by 5.2 s and is removed within
            // 1.1 s.
            output = game.Play("", "frames 3", "click Canvas/Gun_Type/None_Btn", "key 2", "frames 3", "mouse 960 624", "wait 5.2", "show Ray_Explosion(Clone)", "wait 1.1", "show Ray_Explosion(Clone)", "quit");
            Assert.Contains("Ray_Explosion(Clone) active=True", output);
            Assert.Contains("> error: no object Ray_Explosion(Clone)", output);
        }
    }

    [Fact]
    public void HudShowsTheStageAndFadesToBlackAtTheEnd()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "key 2", "frames 3", "show Canvas/Shoot_down_txt", "wait 6", "show Canvas/Shoot_down_txt",
                "key e", "frames 3", "click Canvas/Result_Btn", "wait 1.6", "show Fade_Canvas", "quit");
            string[] stage = Game.ShownAll(output, "Shoot_down_txt");
            // The stage text is shown at the start and hidden six seconds later.
            Assert.Contains("active=True text=\"ステージ 1\"", stage[0]);
            Assert.Contains("active=False", stage[1]);
            // 1.6 s after the result click the fade canvas is black, with alpha from 0.3 up to
            // below 1.
            Assert.Matches("active=True color=RGBA\\(0\\.000, 0\\.000, 0\\.000, 0\\.[3-9]", Game.Shown(output, "Fade_Canvas"));
        }
    }
}
