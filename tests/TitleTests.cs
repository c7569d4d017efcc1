/*
 * Checks the title screen's jobs by playing the game. The tests cover default settings on first
 * start, the music switch, player, target and beam choices, colour sliders, stage times, the
 * background dropdown, gaze trace settings, scratch order, menus, mode keys and dwell buttons,
 * device search, asteroid options and screenshots. Many tests run Play twice on one Game, so the
 * second run sees what the first one saved. Saved values are read back with Game.Saved and the
 * settings file with XElement. Show commands print an object's state line, and the asserts search
 * it for text, colour, size, value or active flags.
 */
using System.IO;
using System.Xml.Linq;
using Xunit;

/// <summary>The title's jobs, played through the player's TitleScene.</summary>
public class TitleTests
{
    [Fact]
    public void FirstStartShowsDefaultSettingsAndWritesTheSettingsFile()
    {
        using (var game = new Game())
        {
            // Three frames let the title finish starting before any state is printed.
            string output = game.Play("", "frames 3", "show Canvas/Debug_text", "show Option_Canvas/Game_Panel/R_Slider",
                "show Option_Canvas/Game_Panel/G_Slider", "show Option_Canvas/GazeTrace_Panel/GazeTraceTime_Slider", "show Target(Clone)", "quit");
            // The debug text lists the default red, green and blue parts, and they match the R and
            // G sliders.
            Assert.Contains("text=\"0.701\\n0.008\\n0\"", Game.Shown(output, "Debug_text"));
            Assert.Contains("value=0.701", Game.Shown(output, "R_Slider"));
            Assert.Contains("value=0.008", Game.Shown(output, "G_Slider"));
            Assert.Contains("value=3", Game.Shown(output, "GazeTraceTime_Slider"));
            Assert.Contains("active=True", Game.Shown(output, "Target(Clone)"));
            // The settings file already exists after a first start alone. It holds trace off as 0
            // and width 5.
            var xml = XElement.Load(game.Path_("YOUR_RESOURCES/Settings/GeneralSetting.xml"));
            Assert.Equal("0", xml.Element("GazeTraceEnable").Value);
            Assert.Equal("5", xml.Element("GazeTraceWidth").Value);
        }
    }

    [Fact]
    public void MusicButtonStopsTheMusicAndTheChoiceHolds()
    {
        using (var game = new Game())
        {
            // Music plays from the start, and one click stops it and greys the button to half
            // brightness.
            string output = game.Play("", "frames 3", "show BGM", "click Canvas/BGM_Btn", "frames 2", "show BGM", "show Canvas/BGM_Btn", "quit");
            string[] music = Game.ShownAll(output, "BGM");
            Assert.Contains("playing=True", music[0]);
            Assert.Contains("playing=False", music[1]);
            Assert.Contains("color=RGBA(0.500, 0.500, 0.500, 1.000)", Game.Shown(output, "BGM_Btn"));
            // The saved BGM_Play is 1 while stopped and 0 while playing, the reverse of the
            // playing flag.
            Assert.Equal("1", game.Saved("BGM_Play"));

            // 次の起動でも止まったまま; B で戻る
            output = game.Play("", "frames 3", "show BGM", "show Canvas/BGM_Btn", "key b", "show BGM", "show Canvas/BGM_Btn", "quit");
            music = Game.ShownAll(output, "BGM");
            string[] button = Game.ShownAll(output, "BGM_Btn");
            Assert.Contains("playing=False", music[0]);
            Assert.Contains("color=RGBA(0.500, 0.500, 0.500, 1.000)", button[0]);
            // After B the music plays again and the button returns to full white.
            Assert.Contains("playing=True", music[1]);
            Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000)", button[1]);
            Assert.Equal("0", game.Saved("BGM_Play"));
        }
    }

    [Fact]
    public void PlayerChoiceIsBigBrightAndSaved()
    {
        using (var game = new Game())
        {
            // None is clicked, and then key 2 starts a mode in which the checked object must stay
            // hidden.
            string output = game.Play("", "frames 3", "click Canvas/Gun_Type/None_Btn", "frames 2",
                "show Canvas/Gun_Type/None_Btn", "show Canvas/Gun_Type/Lazer_Gun_Btn", "key 2", "frames 3", "show Kagamine_Ren", "quit");
            // The chosen button is drawn at 85 in full white, the others at 75 in half grey, and
            // the choice is saved as 3.
            Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000) enabled=True size=(85.0, 85.0)", Game.Shown(output, "None_Btn"));
            Assert.Contains("color=RGBA(0.500, 0.500, 0.500, 1.000) enabled=True size=(75.0, 75.0)", Game.Shown(output, "Lazer_Gun_Btn"));
            Assert.Equal("3", game.Saved("key_Gun_Type"));
            Assert.Contains("active=False", Game.Shown(output, "Kagamine_Ren"));
        }
    }

    [Fact]
    public void BalloonTargetShowsTheCoverLineAndIsSaved()
    {
        using (var game = new Game())
        {
            // Choosing Balloon turns on its cover line and saves the target by name.
            string output = game.Play("", "frames 3", "click Canvas/TargetBtn/Balloon_Btn", "show Canvas/TargetBtn/Cover_Line", "quit");
            Assert.Contains("enabled=True", Game.Shown(output, "Cover_Line"));
            Assert.Equal("Balloon", game.Saved("target"));
            // On the next start the saved target is restored: the balloon button is enlarged and a
            // balloon target is present.
            output = game.Play("", "frames 3", "show Canvas/TargetBtn/Balloon_Btn", "show TargetBalloon(Clone)", "quit");
            Assert.Contains("size=(85.0, 85.0)", Game.Shown(output, "Balloon_Btn"));
            Assert.Contains("active=True", Game.Shown(output, "TargetBalloon(Clone)"));
        }
    }

    [Fact]
    public void BeamModeIsSaved()
    {
        using (var game = new Game())
        {
            // Infinity is enlarged like other chosen buttons and saved by name.
            string output = game.Play("", "frames 3", "click Canvas/BulletBtn/Infinity_Btn", "show Canvas/BulletBtn/Infinity_Btn", "quit");
            Assert.Contains("size=(85.0, 85.0)", Game.Shown(output, "Infinity_Btn"));
            Assert.Equal("Infinity", game.Saved("bullet"));
        }
    }

    [Fact]
    public void ColourSlidersSaveAndColourThePreviewAndCoins()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "click Canvas/Option_Btn", "slider Option_Canvas/Game_Panel/B_Slider 0.5", "frames 2",
                "show Option_Canvas/Game_Panel/Color_Preview", "show Target(Clone)", "quit");
            // R and G keep their defaults of 0.701 and 0.008 while B becomes 0.5. The same colour
            // reaches both the preview and the coin's material.
            Assert.Contains("color=RGBA(0.701, 0.008, 0.500, 1.000)", Game.Shown(output, "Color_Preview"));
            Assert.Contains("material=RGBA(0.701, 0.008, 0.500, 1.000)", Game.Shown(output, "Target(Clone)"));
            Assert.Equal("0.5", game.Saved("Set_Color_B"));
        }
    }

    [Fact]
    public void StageTimeButtonsStepByTenAndPastTheEndShowInfinity()
    {
        using (var game = new Game())
        {
            const string row = "Time_Option_Canvas/Stage_1_Row/";
            string output = game.Play("", "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Game_Panel/Time_Option_Btn", "frames 2",
                "click " + row + "Up_Btn", "frames 2", "show " + row + "Stage_1_Time", "show " + row + "Slider", "slider " + row + "Slider 43", "frames 2", "show " + row + "Stage_1_Time",
                "click " + row + "Down_Btn", "frames 2", "click " + row + "Down_Btn", "frames 2", "click " + row + "Down_Btn", "frames 2",
                "click " + row + "Down_Btn", "frames 2", "show " + row + "Stage_1_Time", "show " + row + "Down_Btn",
                "toggle Time_Option_Canvas/Stage_2_Row/Infinity on", "show Time_Option_Canvas/Stage_2_Row/Stage_2_Time",
                "toggle Time_Option_Canvas/Stage_3_Row/Infinity on", "toggle Time_Option_Canvas/Stage_3_Row/Infinity off", "quit");
            // Up gives 50.0s, and setting the slider to 43 shows 40.0s. Downs then step 40 to 30,
            // 20 and 10. The fourth Down passes the end, so ∞ shows and the Down button turns
            // fully transparent, while Stage_1 keeps 10 and Infinity_Num_1 becomes 1.
            string[] texts = Game.ShownAll(output, "Stage_1_Time");
            Assert.Contains("text=\"50.0s\"", texts[0]);
            Assert.Contains("value=50", Game.Shown(output, "Slider"));
            Assert.Contains("text=\"40.0s\"", texts[1]);
            Assert.Contains("text=\"∞\"", texts[2]);
            Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 0.000)", Game.Shown(output, "Down_Btn"));
            Assert.Contains("text=\"∞\"", Game.Shown(output, "Stage_2_Time"));
            Assert.Equal("10", game.Saved("Stage_1"));
            Assert.Equal("1", game.Saved("Infinity_Num_1"));
            Assert.Equal("1", game.Saved("Infinity_Num_2"));
            Assert.Equal("0", game.Saved("Infinity_Num_3"));
            // Stage 3 was switched on and then off, so its flag is 0. On the next start it shows
            // its time of 60.0s, while stage 2 keeps ∞.
            output = game.Play("", "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Game_Panel/Time_Option_Btn", "frames 2", "show Time_Option_Canvas/Stage_2_Row/Stage_2_Time",
                "show Time_Option_Canvas/Stage_3_Row/Stage_3_Time", "quit");
            Assert.Contains("text=\"∞\"", Game.Shown(output, "Stage_2_Time"));
            Assert.Contains("text=\"60.0s\"", Game.Shown(output, "Stage_3_Time"));
        }
    }

    [Fact]
    public void BackgroundDropdownListsThePicturesAndSavesTheChoice()
    {
        using (var game = new Game())
        {
            // Option 2 is the second picture after Random. Which placeholder that is depends on
            // the listing order, so the asserts accept either one.
            string output = game.Play("", "frames 3", "dropdown Option_Canvas/Game_Panel/Image_Dropdown 2", "show Option_Canvas/Game_Panel/Image_Dropdown", "quit");
            string shown = Game.Shown(output, "Image_Dropdown");
            Assert.Contains("value=2 options=Random|Placeholder_", shown);
            Assert.Matches("Placeholder_.\\.png$", game.Saved("Background"));
            // The dropdown value comes back from the save, and key 2 shows the picture at height
            // 565. The expected widths are 565 × 160 / 90 ≈ 1004.4 and 565 × 160 / 100 = 904.
            output = game.Play("", "frames 3", "show Option_Canvas/Game_Panel/Image_Dropdown", "key 2", "frames 3", "show Image_Canvas/Image", "quit");
            Assert.Contains("value=2", Game.Shown(output, "Image_Dropdown"));
            // the chosen picture, 565 high at its own ratio (Placeholder_1 is 160x90, Placeholder_2 160x100)
            Assert.Contains(game.Saved("Background").EndsWith("Placeholder_1.png") ? "size=(1004.4, 565.0)" : "size=(904.0, 565.0)", Game.Shown(output, "Image"));
        }
    }

    [Fact]
    public void GazeTraceSettingsGoToTheSettingsFileAndComeBack()
    {
        using (var game = new Game())
        {
            const string gz = "Option_Canvas/GazeTrace_Panel/";
            // The trace is turned on with time 7, width one step up from 5 to 6, and colour option
            // 6, which draws blue. Ten frames of mouse movement give ten line points.
            string output = game.Play("", "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Tabs/GazeTrace_Tab", "click " + gz + "GazeTraceEnable_Btn", "slider " + gz + "GazeTraceTime_Slider 7",
                "click " + gz + "GazeTraceWidth_Up", "dropdown " + gz + "GazeTraceColor_Dropdown 6", "mouse 100 100", "frames 5", "mouse 200 300", "frames 5",
                "show GazeLinkLine", "show " + gz + "GazeTraceTime_Text", "dropdown " + gz + "GazeTraceColor_Dropdown 0", "quit");
            string line = Game.Shown(output, "GazeLinkLine");
            Assert.Contains("line=True points=10", line);
            Assert.Contains("lineColor=RGBA(0.000, 0.000, 1.000, 1.000)", line);
            Assert.Contains("text=\"7s\"", Game.Shown(output, "GazeTraceTime_Text"));
            // Colour option 0 was chosen last, so the file holds 0 while the other settings keep
            // their values.
            var xml = XElement.Load(game.Path_("YOUR_RESOURCES/Settings/GeneralSetting.xml"));
            Assert.Equal("1", xml.Element("GazeTraceEnable").Value);
            Assert.Equal("7", xml.Element("GazeTraceTime").Value);
            Assert.Equal("6", xml.Element("GazeTraceWidth").Value);
            Assert.Equal("0", xml.Element("GazeTraceColor").Value);

            // On restart the sliders read back 1 and 6, and the line is black for option 0. Key g
            // then turns the line off.
            output = game.Play("", "frames 3", "show " + gz + "GazeTraceEnable_Slider", "show " + gz + "GazeTraceWidth_Slider", "show GazeLinkLine", "key g", "frames 2", "show GazeLinkLine", "quit");
            Assert.Contains("value=1", Game.Shown(output, "GazeTraceEnable_Slider"));
            Assert.Contains("value=6", Game.Shown(output, "GazeTraceWidth_Slider"));
            Assert.Contains("lineColor=RGBA(0.000, 0.000, 0.000, 1.000)", Game.ShownAll(output, "GazeLinkLine")[0]);
            Assert.Contains("line=False", Game.ShownAll(output, "GazeLinkLine")[1]);
        }
    }

    [Fact]
    public void ScratchOrderChecksAndIsSaved()
    {
        using (var game = new Game())
        {
            // Picking Random shows its check, hides the in-order check and saves True.
            string output = game.Play("", "frames 3", "click Option_Canvas/Game_Panel/Random_Btn",
                "show Option_Canvas/Game_Panel/Random_Btn/Check", "show Option_Canvas/Game_Panel/InOrder_Btn/Check", "quit");
            Assert.Contains("enabled=True", Game.Shown(output, "Check").Length > 0 ? Game.ShownAll(output, "Check")[0] : "");
            Assert.Contains("enabled=False", Game.ShownAll(output, "Check")[1]);
            Assert.Equal("True", game.Saved("Is_Order_Random"));
        }
    }

    [Fact]
    public void TitleMenusOpenAndClose()
    {
        using (var game = new Game())
        {
            // Opening options hides the main canvas, the gaze tab hides the game panel, and Back
            // restores both.
            string output = game.Play("", "frames 3", "click Canvas/Option_Btn", "show Option_Canvas", "show Canvas",
                "click Option_Canvas/Tabs/GazeTrace_Tab", "show Option_Canvas/GazeTrace_Panel", "show Option_Canvas/Game_Panel",
                "click Option_Canvas/Back_Btn", "show Option_Canvas", "show Canvas",
                "click Canvas/Credit_Btn", "show CreditCamera", "show MainCamera", "click CreditCanvas/Back_Btn", "show CreditCamera",
                "key p", "show Explain_Image", "show Shortcut_Canvas", "key t", "show Explain_Image", "key p", "show Explain_Image", "key e", "scene");
            // Credit switches to its own camera with MainCamera off, and its Back turns the credit
            // camera off. P opens the explanation with the shortcut canvas, T closes it without
            // leaving the title, and P reopens it. No output line holds "> scene", so the closing
            // scene command got no answer after key e.
            string[] option = Game.ShownAll(output, "Option_Canvas");
            Assert.Contains("canvas=True", option[0]);
            Assert.Contains("active=False", Game.ShownAll(output, "Canvas")[0]);
            Assert.Contains("active=True", Game.Shown(output, "GazeTrace_Panel"));
            Assert.Contains("active=False", Game.Shown(output, "Game_Panel"));
            Assert.Contains("canvas=False", option[1]);
            Assert.Contains("active=True", Game.ShownAll(output, "Canvas")[1]);
            Assert.Contains("active=True", Game.ShownAll(output, "CreditCamera")[0]);
            Assert.Contains("active=False", Game.Shown(output, "MainCamera"));
            Assert.Contains("active=False", Game.ShownAll(output, "CreditCamera")[1]);
            Assert.Contains("canvas=True", Game.ShownAll(output, "Explain_Image")[0]);
            Assert.Contains("canvas=True", Game.Shown(output, "Shortcut_Canvas"));
            Assert.Contains("canvas=False", Game.ShownAll(output, "Explain_Image")[1]);
            Assert.Contains("active=True canvas=True", Game.ShownAll(output, "Explain_Image")[2]);
            Assert.DoesNotContain("> scene", output);
        }
    }

    [Fact]
    public void ModeKeysAndDwellButtonsOpenTheModes()
    {
        using (var game = new Game())
        {
            // Key 3 starts MainScene, key 0 the scratch scene and key 1 the asteroid scene.
            string output = game.Play("", "frames 3", "key 3", "frames 2", "scene", "quit");
            Assert.Contains("> scene MainScene", output);
            Assert.Contains("> scene 2DModeScene", game.Play("", "frames 3", "key 0", "frames 2", "scene", "quit"));
            Assert.Contains("> scene Preserve_Tower", game.Play("", "frames 3", "key 1", "frames 2", "scene", "quit"));
            // After 0.5 s of hovering, the gauge is near half and the title is still shown. After
            // 0.6 s more the dwell completes and MainScene opens.
            output = game.Play("", "frames 3", "hover Canvas/Dwell/Panel_Dwell", "wait 0.5", "show Canvas/Dwell/Panel_Dwell/Gauge", "scene", "wait 0.6", "scene", "quit");
            Assert.Contains("> scene TitleScene", output);
            Assert.Contains("> scene MainScene", output);
            Assert.Matches("value=0\\.[45]", Game.Shown(output, "Gauge"));
            // Dwelling on the scratch button starts a recorded run and Stop ends it. The CSV's
            // third line names the mode.
            game.Play("", "frames 3", "hover Canvas/Dwell/Scratch_Dwell", "wait 1.1", "frames 3", "click Canvas/Stop_Btn", "frames 5", "quit");
            Assert.StartsWith("Scratch,", File.ReadAllLines(Directory.GetFiles(game.Path_("YOUR_RECORD"), "*.csv")[0])[2]);
            const string up = "Option_Canvas/GazeTrace_Panel/GazeTraceTime_Up";
            // Hovering the up button steps the trace time from 3 to 4 within 1.6 s and to 5 by 3.1
            // s, so the dwell repeats while held. Dwelling on Exit_Dwell then ends the run before
            // the scene command is answered.
            output = game.Play("", "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Tabs/GazeTrace_Tab", "hover " + up, "wait 1.6", "show Option_Canvas/GazeTrace_Panel/GazeTraceTime_Slider",
                "wait 1.5", "show Option_Canvas/GazeTrace_Panel/GazeTraceTime_Slider", "leave " + up, "click Option_Canvas/Back_Btn", "hover Canvas/Exit_Dwell", "wait 1.1", "scene");
            string[] time = Game.ShownAll(output, "GazeTraceTime_Slider");
            Assert.Contains("value=4", time[0]);
            Assert.Contains("value=5", time[1]);
            Assert.DoesNotContain("> scene", output);
        }
    }

    [Fact]
    public void DeviceSearchEndsInNoneOverThisMachinesPorts()
    {
        using (var game = new Game())
        {
            const string dev = "Option_Canvas/Device_Panel/";
            // Two frames into the search, the icon has turned to 348 degrees. After 100 s with no
            // device, the version reads None, and two Ups with one Down leave 300ms.
            string output = game.Play("", "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Tabs/Device_Tab", "frames 2", "show " + dev + "Search_Icon", "wait 100", "show " + dev + "Version_Text", "show " + dev + "COM_Dropdown",
                "click " + dev + "Time_Up", "click " + dev + "Time_Up", "click " + dev + "Time_Down", "show " + dev + "Time_Text", "quit");
            Assert.Contains("rotation=(0.0, 0.0, 348.0)", Game.Shown(output, "Search_Icon"));
            Assert.Contains("text=\"None\"", Game.Shown(output, "Version_Text"));
            Assert.Contains("text=\"300ms\"", Game.Shown(output, "Time_Text"));
        }
    }

    [Fact]
    public void AsteroidSettingsLightAndAreSaved()
    {
        using (var game = new Game())
        {
            const string ast = "Option_Canvas/Asteroid_Panel/";
            string output = game.Play("", "frames 3", "click Canvas/Option_Btn", "click Option_Canvas/Tabs/Asteroid_Tab", "click " + ast + "Size_S", "click " + ast + "Speed_High", "click " + ast + "PopRange_L",
                "click " + ast + "Pointer_Btn", "dropdown " + ast + "EnemyColor_Dropdown 1", "dropdown " + ast + "BackGround_Dropdown 3",
                "show " + ast + "Size_S", "show " + ast + "Size_L", "show " + ast + "Pointer_Btn", "quit");
            // Chosen buttons light full white and the others stay half grey. Each option is saved
            // under its own key.
            Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000)", Game.Shown(output, "Size_S"));
            Assert.Contains("color=RGBA(0.500, 0.500, 0.500, 1.000)", Game.Shown(output, "Size_L"));
            Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000)", Game.Shown(output, "Pointer_Btn"));
            Assert.Equal("S", game.Saved("TargetSize"));
            Assert.Equal("High", game.Saved("TargetSpeed"));
            Assert.Equal("L", game.Saved("PopRange"));
            Assert.Equal("Pointer", game.Saved("AtackType"));
            Assert.Equal("1", game.Saved("EnemyColorDropdownNumber"));
            Assert.Equal("3", game.Saved("Key_BackgroundItem"));
        }
    }

    [Fact]
    public void CKeySavesAScreenshotAndFlashesTheShutter()
    {
        using (var game = new Game())
        {
            // C shows the shutter, which is off again within 0.3 s. It also writes one png whose
            // name begins with 20 into YOUR_RECORD/ScreenShot.
            string output = game.Play("", "frames 3", "key c", "show Capture/Capture_Canvas/Shutter_Image", "wait 0.3", "show Capture/Capture_Canvas/Shutter_Image", "quit");
            string[] shutter = Game.ShownAll(output, "Shutter_Image");
            Assert.Contains("enabled=True", shutter[0]);
            Assert.Contains("enabled=False", shutter[1]);
            Assert.Single(Directory.GetFiles(game.Path_("YOUR_RECORD/ScreenShot"), "20*.png"));
        }
    }
}
