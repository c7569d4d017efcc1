/*
 * Exercises the game's own classes directly in the test process, without a played build: heat-map
 * and trail images, the gaze recorder's per-stage CSV, the gaze trace line, the gravity centre and
 * the background kept for the last stage. The constructor resets the engine, points
 * Application.dataPath at a Player_Data folder inside a unique temp folder and places a main
 * camera. The records and pictures the tests read are then found under that temp folder, beside
 * Player_Data, and Dispose deletes it. Time moves only through Engine.Frame, which Frames wraps.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules of the game's own classes, and of the scripts, that the jobs rest on, run in this
/// process on the engine stand-in with a fresh data folder.
/// </summary>
public class OwnClassesTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own GUID-named folder and
    /// no two tests share record files.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "own-" + Guid.NewGuid().ToString("N"));

    public OwnClassesTests()
    {
        // Reset runs before any object is created here, so the camera and each test's objects
        // start from the engine's reset state.
        Engine.Reset();
        Application.dataPath = Path.Combine(folder, "Player_Data");
        Directory.CreateDirectory(Application.dataPath);
        // The camera is tagged MainCamera and placed at z = -10. The tests never touch it again.
        new GameObject("Main Camera", typeof(UnityEngine.Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
    }

    public void Dispose()
    {
        // An IOException during cleanup is ignored, so a folder that cannot be removed does not
        // fail the test.
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    [Fact]
    public void HeatMapImagesHaveTheScreenSizeAreTransparentWhereNothingWasSeenAndFlipY()
    {
        // The screen is 100 by 50. The point (10,10) appears twice and (90,10) once, which gives
        // one hot point and one cold point.
        var points = new int[,] { { 10, 10 }, { 10, 10 }, { 90, 10 } };
        // The first call's flags ask for the heat map and the second call's flags ask for the line
        // image. Both calls use the name run, so the files land as run_HM.png and run_Line.png
        // under YOUR_RECORD.
        new HeatMap_Calc.Calc_Class().Calc(points, new[] { 100, 50 }, 3, 10, true, false, false, "run", "");
        new HeatMap_Calc.Calc_Class().Calc(points, new[] { 100, 50 }, 2, 10, false, true, false, "run", "");
        using (var map = new Bitmap(Path.Combine(folder, "YOUR_RECORD/run_HM.png")))
        using (var line = new Bitmap(Path.Combine(folder, "YOUR_RECORD/run_Line.png")))
        {
            Assert.Equal(new Size(100, 50), map.Size);
            Assert.Equal(0, map.GetPixel(50, 25).A);
            Assert.Equal(0, map.GetPixel(10, 10).A);
            // Image rows run from the top, so gaze y = 10 on a 50-high screen lands on row 50 - 1
            // - 10 = 39. That is why (10,10) itself stays transparent.
            var hot = map.GetPixel(10, 39);
            var cold = map.GetPixel(90, 39);
            // seen twice: red; seen once: green and fainter
            Assert.True(hot.A > cold.A && hot.R == 255 && hot.G == 0 && cold.G == 255 && cold.R == 0);
            Assert.NotEqual(0, line.GetPixel(10, 39).A);
            Assert.Equal(0, line.GetPixel(90, 39).A);
        }
    }

    [Fact]
    public void GazeViewWritesEachStageOnlyWithItsOwnSamples()
    {
        var gaze = new GameObject("GazeView", typeof(GazeView)).GetComponent<GazeView>();
        gaze.image_canvas = new GameObject("HM", typeof(RectTransform), typeof(UnityEngine.UI.Image));
        gaze.Line_canvas = new GameObject("Line", typeof(RectTransform), typeof(UnityEngine.UI.Image));
        // Five frames pass before StartMethod, so recording begins only after the component has
        // run its first frames.
        Frames(5);
        Input.SetMouse(100, 200);
        gaze.StartMethod();
        Frames(30);
        gaze.HeatMapCrateing(false);
        // Map creation is awaited by polling. Each of up to 600 rounds runs one frame and sleeps 5
        // ms, and polling stops as soon as the heat-map canvas turns active.
        for (int i = 0; i < 600 && !gaze.image_canvas.activeSelf; i++) { Frames(1); System.Threading.Thread.Sleep(5); }
        Assert.True(gaze.image_canvas.activeSelf);

        Input.SetMouse(300, 400);
        // The mouse moves before ResetMethod, so every second-stage sample should read (300,400).
        // The reset must also hide the map shown for the first stage.
        gaze.ResetMethod();
        Assert.False(gaze.image_canvas.activeSelf);
        Frames(12);
        gaze.HeatMapCrateing(false);
        for (int i = 0; i < 600 && !gaze.image_canvas.activeSelf; i++) { Frames(1); System.Threading.Thread.Sleep(5); }

        string[] lines = File.ReadAllLines(Directory.GetFiles(Path.Combine(folder, "YOUR_RECORD"), "*.csv").Single());
        // Both stages write into the single CSV, each with its own header row, so the last header
        // marks where the second stage's samples begin.
        int second = Array.LastIndexOf(lines, "GameTime,Gaze_X,Gaze_Y");
        string[] samples = lines.Skip(second + 1).ToArray();
        Assert.NotEmpty(samples);
        Assert.All(samples, s => Assert.EndsWith(",300,400", s));
        // Only the 12 frames after the reset can add rows, so the count stays below 12. A first
        // time starting 0.0 shows the stage clock restarted.
        Assert.True(samples.Length < 12);
        Assert.StartsWith("0.0", samples[0]);
    }

    [Fact]
    public void GazeTraceKeepsOnlyTheLastSecondsAndFollowsTheSettings()
    {
        Title_Manager.GazeTrace_Flag = true;
        // A trace time of 1 makes the kept window one second long.
        Title_Manager.GazeTrace_Time = 1;
        Title_Manager.GazeTrace_Width = 4;
        Title_Manager.GazeTrace_Color = UnityEngine.Color.red;
        var trace = new GameObject("Trace", typeof(LineRenderer), typeof(GazeLinkLine_Create));
        var line = trace.GetComponent<LineRenderer>();
        Frames(150);
        // After 150 frames a one-second window holds about 60 points, so older points must be
        // dropped rather than kept for all 150 frames.
        Assert.InRange(line.positionCount, 59, 62);
        Assert.Equal(UnityEngine.Color.red, line.startColor);
        // This is the width per unit of the setting: the start width divided by the width setting
        // of 4.
        float pixel = line.startWidth / 4;
        // With the flag on, the reset call turns it off, disables the line and, a few frames
        // later, leaves it with no points.
        trace.GetComponent<GazeLinkLine_Create>().gazeLinkLineBoolReset();
        Assert.False(Title_Manager.GazeTrace_Flag);
        Assert.False(line.enabled);
        Frames(5);
        Assert.Equal(0, line.positionCount);
        Title_Manager.GazeTrace_Width = 8;
        // This call reads the width setting again. Doubling it from 4 to 8 must give 8 × pixel,
        // compared to five decimals.
        trace.GetComponent<GazeLinkLine_Create>().gazeLinkLineBoolReset();
        Assert.Equal(8 * pixel, line.startWidth, 5);
    }

    [Fact]
    public void GravityCentreIsTheMeanOfTheMapsGazePoints()
    {
        string csv = Path.Combine(folder, "gaze.csv");
        // The samples give a mean x of (100 + 300 + 500) / 3 = 300 and a mean y of (200 + 400 + 0)
        // / 3 = 200. The marker therefore sits at (300, 200), with no flip against the 1080 screen
        // height.
        File.WriteAllLines(csv, new[] { "#Date", "d", "#Color", "Red", "#Screen_X,Screen_Y", "1920,1080", "#GameTime,Gaze_X,Gaze_Y", "0.02,100,200", "0.04,300,400", "0.06,500,0" });
        var marker = new GameObject("Marker", typeof(RectTransform));
        var centre = new GameObject("Centre", typeof(Gravity_Center_Calculation)).GetComponent<Gravity_Center_Calculation>();
        // The marker field is non-public, so reflection sets it to the test's RectTransform.
        typeof(Gravity_Center_Calculation).GetField("gravityCenter_Marker", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(centre, marker.GetComponent<RectTransform>());
        centre.Create_GravityCenter(new HeatMapClass(csv, "", ""));
        Assert.Equal(new Vector3(300, 200, 0), marker.transform.position);
    }

    [Fact]
    public void TheFifthStageShowsTheChosenBackground()
    {
        string pictures = Path.Combine(folder, "YOUR_RESOURCES");
        Directory.CreateDirectory(pictures);
        foreach (var name in new[] { "a.png", "b.png" })
            using (var picture = new Bitmap(16, 9)) picture.Save(Path.Combine(pictures, name));
        new GameObject("Image", typeof(RectTransform), typeof(UnityEngine.UI.Image)).transform.SetParent(new GameObject("Image_Canvas").transform);
        // Both static picture choices are set to index 1 before the loader's first frame.
        Image_Dropdown.Image_Num = DontDestroyObject.Image_Num = 1;
        var load = new GameObject("Game_manager", typeof(Image_Load)).GetComponent<Image_Load>();
        Frames(1);
        string chosen = GazeView.UseImageName_str;
        // Image_Change is called once for each of stages 2 to 5. The name picked on the first
        // frame must still be the one shown at stage 5.
        for (int stage = 2; stage <= 5; stage++) load.Image_Change();
        Assert.Equal(chosen, GazeView.UseImageName_str);
    }
}
