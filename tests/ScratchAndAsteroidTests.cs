/*
 * Plays the game from its title with scripted command lists and checks the scratch mode, the
 * asteroid defence mode, the result browser and the pause, reload and title keys. Each test opens
 * a Game and feeds Play a list of commands such as frames, waits, mouse moves, keys, clicks,
 * sliders and show. It then reads the printed object states with Game.Shown or Game.ShownAll and
 * inspects the files and saved values the run left behind. Two generators build long gaze paths: a
 * grid over the whole screen and circles around the screen centre.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>2DModeScene and Preserve_Tower, played from the title.</summary>
public class ScratchAndAsteroidTests
{
    /// <summary>Gaze rows across the whole picture.</summary>
    static IEnumerable<string> RubTheWholeScreen()
    {
        // Steps of 100 from 60 give 19 columns (60 to 1860) and 11 rows (60 to 1060). That makes
        // 209 gaze points, each held for one frame.
        for (int y = 60; y < 1080; y += 100)
            for (int x = 60; x < 1900; x += 100)
            {
                yield return $"mouse {x} {y}";
                yield return "frames 1";
            }
    }

    [Fact]
    public void ScratchModeClearsTheCoverAndShowsAndSavesTheTimes()
    {
        using (var game = new Game())
        {
            // Key 0 opens the scratch scene. The brush size is set and five seconds pass before
            // the rubbing starts.
            var commands = new List<string> { "frames 3", "key 0", "frames 3", "show Canvas/Mode_txt", "show Canvas/AntiAliasingToggle", "slider Canvas/BrushSizeSlider 3", "wait 5" };
            commands.AddRange(RubTheWholeScreen());
            commands.AddRange(new[] { "frames 5", "show Canvas/PixelCountSlider/Label", "show Canvas/TotalTime_txt", "show Canvas/Times/Time_10",
                "show Canvas/Times/Time_Full", "show Canvas/Title_btn", "show Canvas/TimeDifference_txt", "wait 30", "show HeatMap_Canvas/HeatMap_Image", "quit" });
            Directory.CreateDirectory(game.Path_("PersistentData"));
            // A previous total of 0.5 s is planted so the difference is predictable: a total of
            // 7.3s must show +6.8s!.
            File.WriteAllText(game.Path_("PersistentData/LastTotalTime"), "0.5");
            string output = game.Play("", commands.ToArray());
            Assert.Contains("text=\"順番(2)\"", Game.Shown(output, "Mode_txt"));
            Assert.Contains("value=off", Game.Shown(output, "AntiAliasingToggle"));
            Assert.Contains("text=\"100%\"", Game.Shown(output, "Label"));
            string total = Game.Shown(output, "TotalTime_txt");
            // Times are printed with one decimal and an s, and the full-clear time must equal the
            // total time.
            Assert.Matches("text=\"[0-9]+\\.[0-9]s\"", total);
            Assert.Matches("text=\"[0-9]+\\.[0-9]s\"", Game.Shown(output, "Time_10"));
            Assert.Contains(total.Substring(total.IndexOf("text=")), Game.Shown(output, "Time_Full"));
            float seconds = float.Parse(total.Substring(total.IndexOf("text=") + 6).Split('s')[0]);
            Assert.Contains($"text=\"+{seconds - 0.5f:N1}s!\"", Game.Shown(output, "TimeDifference_txt"));
            Assert.Contains("active=True", Game.Shown(output, "Title_btn"));
            Assert.Contains("active=True", Game.Shown(output, "HeatMap_Image"));
            // The five-second wait comes before the clearing, so the saved total is above 5.
            Assert.True(float.Parse(game.Saved("LastTotalTime")) > 5);
            // Exactly one trail image is written, leaving out files that end in _HM_Line.png.
            Assert.Single(Directory.GetFiles(game.Path_("YOUR_RECORD"), "*_Line.png"), f => !f.EndsWith("_HM_Line.png"));
            // This second run checks that T returns to the title while the scratch scene is
            // paused.
            output = game.Play("", "frames 3", "key 0", "frames 3", "key p", "key t", "wait 1", "scene", "quit");
            Assert.Contains("> scene TitleScene", output);
        }
    }

    /// <summary>The gaze circling the shooter just inside the pop range (S: 5 units, 54 px a unit).</summary>
    static IEnumerable<string> CircleTheShooter(int turns)
    {
        // A radius of 250 px is 250 / 54 ≈ 4.6 units, just under the 5-unit range. Each turn has
        // 36 points 10 degrees apart, one frame each, so 25 turns take 900 frames.
        for (int t = 0; t < turns; t++)
            for (int a = 0; a < 360; a += 10)
            {
                double r = a * System.Math.PI / 180;
                // Coordinates are rounded to whole pixels around the screen centre (960, 540).
                yield return $"mouse {960 + 250 * System.Math.Cos(r):F0} {540 + 250 * System.Math.Sin(r):F0}";
                yield return "frames 1";
            }
    }

    [Fact]
    public void AsteroidDefenceCountsDefeatsAndCrashesAndRecordsEachColour()
    {
        using (var game = new Game())
        {
            // High speed and size L are chosen before key 1 starts the asteroid mode.
            var commands = new List<string> { "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Tabs/Asteroid_Tab", "click Option_Canvas/Asteroid_Panel/Speed_High",
                "click Option_Canvas/Asteroid_Panel/Size_L", "key 1", "frames 3" };
            commands.AddRange(CircleTheShooter(25));
            // The gaze rests at the centre for 16 seconds, after which the result canvas is
            // expected to show.
            commands.AddRange(new[] { "mouse 960 540", "wait 16", "show Canvas/Defeat_txt", "show Canvas/Crash_txt", "show Canvas/Time_txt", "show Result_Canvas", "quit" });
            // on a machine whose numbers take a decimal comma
            System.Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8");
            // The variable is cleared in finally, so later tests run without the comma locale even
            // if Play throws.
            string output;
            try { output = game.Play("", commands.ToArray()); }
            finally { System.Environment.SetEnvironmentVariable("LC_ALL", null); }
            Assert.Matches("text=\"Defeat : [1-9][0-9]*\"", Game.Shown(output, "Defeat_txt"));
            Assert.Matches("text=\"Crash : [1-9][0-9]*\"", Game.Shown(output, "Crash_txt"));
            Assert.Contains("canvas=True", Game.Shown(output, "Result_Canvas"));
            // The mode writes one subfolder for the run, and Single fails if there are none or
            // several.
            string folder = Directory.GetDirectories(game.Path_("YOUR_RECORD")).Single();
            foreach (var colour in new[] { "Red", "Green", "Blue" })
            {
                string csv = Directory.GetFiles(folder, "*_" + colour + ".csv").Single();
                Assert.Equal("#Date", File.ReadLines(csv).First());
                // Seven header lines come before the samples. Exactly three fields in each row
                // shows that no number was written with a decimal comma.
                Assert.All(File.ReadLines(csv).Skip(7), row => Assert.Equal(3, row.Split(',').Length));
                foreach (var image in new[] { ".png", "_HM.png", "_Line.png" })
                    Assert.True(File.Exists(csv.Replace(".csv", image)), csv + image);
            }
            Assert.True(File.Exists(Path.Combine(folder, "Screenshot.png")));
        }
    }

    [Fact]
    public void PointerAttackBurstsTargetsUnderTheGaze()
    {
        using (var game = new Game())
        {
            // The setup matches the defence test but uses the pointer attack and circles for ten
            // turns only.
            var commands = new List<string> { "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Tabs/Asteroid_Tab", "click Option_Canvas/Asteroid_Panel/Pointer_Btn",
                "click Option_Canvas/Asteroid_Panel/Size_L", "key 1", "frames 3" };
            commands.AddRange(CircleTheShooter(10));
            commands.AddRange(new[] { "show Canvas/Defeat_txt", "quit" });
            string output = game.Play("", commands.ToArray());
            Assert.Matches("text=\"Defeat : [1-9][0-9]*\"", Game.Shown(output, "Defeat_txt"));
        }
    }

    [Fact]
    public void ResultBrowserStepsThroughTheColoursMaps()
    {
        using (var game = new Game())
        {
            // Two resting gaze positions held over 31 seconds in total give the colour maps
            // content before browsing starts.
            string output = game.Play("", "frames 3", "key 1", "frames 3", "mouse 100 100", "wait 10", "mouse 1800 1000", "wait 21",
                "show GazeUI_Canvas/FileName_txt", "show GazeUI_Canvas/GravityCenter_Marker", "key right", "show GazeUI_Canvas/FileName_txt",
                "key right", "show GazeUI_Canvas/FileName_txt", "key right", "show GazeUI_Canvas/FileName_txt", "key left", "show GazeUI_Canvas/FileName_txt",
                "show AOI_Canvas", "show AOI_Canvas/AOI_Panel(Clone)", "key space", "show AOI_Canvas", "quit");
            string[] names = Game.ShownAll(output, "FileName_txt");
            // TrimEnd strips any carriage return so the line's tail can be matched exactly. Right
            // steps from Red to Green to Blue, a third Right stays on Blue, and Left goes back to
            // Green.
            Assert.EndsWith("_Red\" color=RGBA(1.000, 1.000, 1.000, 1.000) enabled=True size=(100.0, 100.0) children=", names[0].TrimEnd('\r'));
            Assert.Contains("_Green\"", names[1]);
            Assert.Contains("_Blue\"", names[2]);
            Assert.Contains("_Blue\"", names[3]);
            Assert.Contains("_Green\"", names[4]);
            Assert.Contains("active=True", Game.Shown(output, "GravityCenter_Marker"));
            string[] aoi = Game.ShownAll(output, "AOI_Canvas");
            Assert.Contains("canvas=True", aoi[0]);
            Assert.Contains("AOI_Panel(Clone)", aoi[0]);
            // the region looked at most is tinted red, not painted over
            Assert.Contains("color=RGBA(1.000, 0.000, 0.000, 0.392)", Game.Shown(output, "AOI_Panel(Clone)"));
            // Space hides the AOI canvas.
            Assert.Contains("canvas=False", aoi[1]);
        }
    }

    [Fact]
    public void KeysPauseQuitAndReload()
    {
        using (var game = new Game())
        {
            // The time is read before and after a 2 s wait while paused, then again after 2 s more
            // once OK closes the shortcut canvas. R reloads the scene and T goes back to the
            // title.
            string output = game.Play("", "frames 3", "key 1", "frames 3", "key p", "show Shortcut_Canvas", "show Canvas/Time_txt", "wait 2", "show Canvas/Time_txt",
                "click Shortcut_Canvas/OK_Btn", "show Shortcut_Canvas", "wait 2", "show Canvas/Time_txt", "key r", "frames 2", "key t", "frames 2", "scene", "quit");
            string[] time = Game.ShownAll(output, "Time_txt");
            Assert.Contains("canvas=True", Game.ShownAll(output, "Shortcut_Canvas")[0]);
            Assert.Equal(time[0], time[1]);
            Assert.Contains("canvas=False", Game.ShownAll(output, "Shortcut_Canvas")[1]);
            Assert.NotEqual(time[1], time[2]);
            // The scene list names Preserve_Tower twice: once for the first load and once for the
            // reload by R.
            Assert.Contains("Scenes: Preserve_Tower, Preserve_Tower", output);
            Assert.Contains("> scene TitleScene", output);
            // R while paused: the reloaded scene runs
            output = game.Play("", "frames 3", "key 1", "frames 3", "key p", "key r", "frames 2", "show Canvas/Time_txt", "wait 2", "show Canvas/Time_txt", "quit");
            time = Game.ShownAll(output, "Time_txt");
            Assert.NotEqual(time[0], time[1]);
        }
    }
}
