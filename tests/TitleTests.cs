using System.IO;
using System.Xml.Linq;
using Xunit;

/// <summary>The title's jobs (J1-J16), played through the player's TitleScene.</summary>
public class TitleTests
{
    [Fact]
    public void J1_FirstStartShowsDefaultSettingsAndWritesTheSettingsFile()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "show Canvas/Debug_text", "show Option_Canvas/Game_Panel/R_Slider",
                "show Option_Canvas/Game_Panel/G_Slider", "show Option_Canvas/GazeTrace_Panel/GazeTraceTime_Slider", "show Target2(Clone)", "quit");
            Assert.Contains("text=\"0.701\\n0.008\\n0\"", Game.Shown(output, "Debug_text"));
            Assert.Contains("value=0.701", Game.Shown(output, "R_Slider"));
            Assert.Contains("value=0.008", Game.Shown(output, "G_Slider"));
            Assert.Contains("value=3", Game.Shown(output, "GazeTraceTime_Slider"));
            Assert.Contains("active=True", Game.Shown(output, "Target2(Clone)"));
            var xml = XElement.Load(game.Path_("YOUR_RESOURCES/Settings/GeneralSetting.xml"));
            Assert.Equal("0", xml.Element("GazeTraceEnable").Value);
            Assert.Equal("5", xml.Element("GazeTraceWidth").Value);
        }
    }

    [Fact]
    public void J2_MusicButtonStopsTheMusicAndTheChoiceHolds()
    {
        using (var game = new Game())
        {
            string output = game.Play("", "frames 3", "show BGM", "click Canvas/BGM_Btn", "frames 2", "show BGM", "show Canvas/BGM_Btn", "quit");
            string[] music = Game.ShownAll(output, "BGM");
            Assert.Contains("playing=True", music[0]);
            Assert.Contains("playing=False", music[1]);
            Assert.Contains("color=RGBA(0.500, 0.500, 0.500, 1.000)", Game.Shown(output, "BGM_Btn"));
            Assert.Equal("1", game.Saved("BGM_Play"));

            // 次の起動でも止まったまま; B で戻る
            output = game.Play("", "frames 3", "show BGM", "show Canvas/BGM_Btn", "key b", "show BGM", "show Canvas/BGM_Btn", "quit");
            music = Game.ShownAll(output, "BGM");
            string[] button = Game.ShownAll(output, "BGM_Btn");
            Assert.Contains("playing=False", music[0]);
            Assert.Contains("color=RGBA(0.500, 0.500, 0.500, 1.000)", button[0]);
            Assert.Contains("playing=True", music[1]);
            Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000)", button[1]);
            Assert.Equal("0", game.Saved("BGM_Play"));
        }
    }
}
