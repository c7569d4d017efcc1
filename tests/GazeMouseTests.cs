using System.Diagnostics;
using System.Linq;
using Xunit;

/// <summary>The gaze-mouse program started by the title, through the player.</summary>
public class GazeMouseTests
{
    [Fact]
    public void GazeButtonAndXTurnTheGazeMouseOnAndOff()
    {
        using (var game = new Game())
        {
            string output = game.PlayWithGaze("", "100 200\n",
                "frames 3", "click Canvas/Gaze_Btn", "wait 0.5", "show Canvas/Gaze_Btn", "show Canvas/Flashing_Text",
                "key x", "wait 0.3", "show Canvas/Gaze_Btn", "quit");
            string[] lines = output.Split('\n');
            Assert.Single(lines, l => l.Trim() == "Scenes: , TitleScene");
            Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000)", lines.First(l => l.StartsWith("> Gaze_Btn")));
            Assert.Contains("100:200", output);
            // The color shown for Flashing_Text must end in 0.000, its alpha.
            Assert.Contains(", 0.000) enabled", lines.First(l => l.StartsWith("> Flashing_Text")));
            Assert.Contains("color=RGBA(0.300, 0.300, 0.300, 1.000)", lines.Last(l => l.StartsWith("> Gaze_Btn")));
            Assert.False(game.Running("EyeMoTMouse"));
            Assert.DoesNotContain("InvalidOperationException", output);
        }
    }
}
