// Stand-in for the gaze-mouse program that Exe_awake starts: no eye tracker is served here.
// It says StartUp, answers mouse_on with 0 and mouse_off with 1, ends on exit, and while the
// mouse is on writes the gaze points listed in the file named by GAZEMOUSE_POINTS ("x y" a line,
// screen pixels from the top left) as EyeToScreen records.
using System;
using System.IO;
using System.Threading;

static class Program
{
    static volatile bool mouseOn;

    static int Main(string[] args)
    {
        string pointsFile = Environment.GetEnvironmentVariable("GAZEMOUSE_POINTS");
        var output = TextWriter.Synchronized(Console.Out);
        output.WriteLine("StartUp");
        output.Flush();
        if (!string.IsNullOrEmpty(pointsFile)) new Thread(() => Report(pointsFile, output)) { IsBackground = true }.Start();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            switch (line.Trim())
            {
                case "mouse_on": mouseOn = true; output.WriteLine("0"); break;
                case "mouse_off": mouseOn = false; output.WriteLine("1"); break;
                case "exit": return 0;
            }
            output.Flush();
        }
        return 0;
    }

    // マウスが on の間、点を順に EyeToScreen の記録として書く
    static void Report(string file, TextWriter output)
    {
        string[] lines = File.ReadAllLines(file);
        int next = 0;
        while (next < lines.Length)
        {
            Thread.Sleep(30);
            if (!mouseOn) continue;
            string[] xy = lines[next++].Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length < 2) continue;
            output.WriteLine("EyeMoTMouse@EyeToScreen@" + xy[0] + "@" + xy[1] + "#");
            output.Flush();
        }
    }
}
