using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>2DModeScene (J26) and Preserve_Tower (J27-J29), played from the title.</summary>
public class ScratchAndAsteroidTests
{
    /// <summary>Gaze rows across the whole picture.</summary>
    static IEnumerable<string> RubTheWholeScreen()
    {
        for (int y = 60; y < 1080; y += 100)
            for (int x = 60; x < 1900; x += 100)
            {
                yield return $"mouse {x} {y}";
                yield return "frames 1";
            }
    }

    [Fact]
    public void J26_ScratchModeClearsTheCoverAndShowsAndSavesTheTimes()
    {
        using (var game = new Game())
        {
            var commands = new List<string> { "frames 3", "key 0", "frames 3", "show Canvas/Mode_txt", "slider Canvas/BrushSizeSlider 3", "wait 5" };
            commands.AddRange(RubTheWholeScreen());
            commands.AddRange(new[] { "frames 5", "show Canvas/PixelCountSlider/Label", "show Canvas/TotalTime_txt", "show Canvas/Times/Time_10",
                "show Canvas/Times/Time_Full", "show Canvas/Title_btn", "wait 30", "show HeatMap_Canvas/HeatMap_Image", "quit" });
            string output = game.Play("", commands.ToArray());
            Assert.Contains("text=\"順番(2)\"", Game.Shown(output, "Mode_txt"));
            Assert.Contains("text=\"100%\"", Game.Shown(output, "Label"));
            string total = Game.Shown(output, "TotalTime_txt");
            Assert.Matches("text=\"[0-9]+\\.[0-9]s\"", total);
            Assert.Matches("text=\"[0-9]+\\.[0-9]s\"", Game.Shown(output, "Time_10"));
            Assert.Contains(total.Substring(total.IndexOf("text=")), Game.Shown(output, "Time_Full"));
            Assert.Contains("active=True", Game.Shown(output, "Title_btn"));
            Assert.Contains("active=True", Game.Shown(output, "HeatMap_Image"));
            Assert.True(float.Parse(game.Saved("LastTotalTime")) > 5);
            Assert.Single(Directory.GetFiles(game.Path_("YOUR_RECORD"), "*_Line.png").Where(f => !f.EndsWith("_HM_Line.png")));
        }
    }
}
