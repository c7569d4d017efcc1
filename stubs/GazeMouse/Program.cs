// Stand-in for the gaze-mouse program that Exe_awake starts: no eye tracker is served here.
// It says StartUp, answers mouse_on with 0 and mouse_off with 1, ends on exit, and while the
// mouse is on writes the gaze points listed in the file named by GAZEMOUSE_POINTS ("x y" a line,
// screen pixels from the top left) as EyeToScreen records: one as it turns on, then one each 30 ms.
using System;
using System.IO;
using System.Threading;

static class Program
{
    static volatile bool mouseOn;
    static string[] points = new string[0];
    static int next;

    static int Main(string[] args)
    {
        string pointsFile = Environment.GetEnvironmentVariable("GAZEMOUSE_POINTS");
        var output = TextWriter.Synchronized(Console.Out);
        output.WriteLine("StartUp");
        output.Flush();
        if (!string.IsNullOrEmpty(pointsFile)) points = File.ReadAllLines(pointsFile);
        new Thread(() => Report(output)) { IsBackground = true }.Start();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            switch (line.Trim())
            {
                case "mouse_on": mouseOn = true; output.WriteLine("0"); WritePoint(output); break;
                case "mouse_off": mouseOn = false; output.WriteLine("1"); break;
                case "exit": return 0;
            }
            output.Flush();
        }
        return 0;
    }

    // マウスが on の間、点を順に EyeToScreen の記録として書く (on にした時にもすぐ一つ書く)
    static void Report(TextWriter output)
    {
        while (next < points.Length)
        {
            Thread.Sleep(30);
            if (mouseOn) WritePoint(output);
        }
    }

    static void WritePoint(TextWriter output)
    {
        lock (points)
        {
            if (next >= points.Length) return;
            string[] xy = points[next++].Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length < 2) return;
            output.WriteLine("EyeMoTMouse@EyeToScreen@" + xy[0] + "@" + xy[1] + "#");
            output.Flush();
        }
    }
}
