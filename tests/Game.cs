using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh copy of the player folder, and runs of the player in it with typed commands, as a user
/// types them.
/// </summary>
public sealed class Game : IDisposable
{
    static readonly string Built = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../player/bin/Debug/net48"));
    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

    public Game()
    {
        foreach (var file in Directory.GetFiles(Built, "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(Folder, file.Substring(Built.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
    }

    /// <summary>Starts the player, types the commands and returns all it printed.</summary>
    public string Play(string args, params string[] commands) => PlayWithGaze(args, null, commands);

    /// <summary>The same, with the gaze points ("x y" a line) that the gaze-mouse stand-in reports.</summary>
    public string PlayWithGaze(string args, string gazePoints, params string[] commands)
    {
        var info = new ProcessStartInfo("mono", "Player.exe " + args)
        {
            WorkingDirectory = Folder, UseShellExecute = false,
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        if (gazePoints != null)
        {
            File.WriteAllText(Path.Combine(Folder, "gaze.txt"), gazePoints);
            info.EnvironmentVariables["GAZEMOUSE_POINTS"] = Path.Combine(Folder, "gaze.txt");
        }
        using (var p = Process.Start(info))
        {
            var error = p.StandardError.ReadToEndAsync();
            using (var input = new StreamWriter(p.StandardInput.BaseStream, new System.Text.UTF8Encoding(false)))
                foreach (var c in commands) input.WriteLine(c);
            string output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000), "the player did not stop");
            return output + error.Result;
        }
    }

    /// <summary>The answer line of a `show` command for PATH.</summary>
    public static string Shown(string output, string name) =>
        output.Split('\n').Last(l => l.StartsWith("> " + name + " active="));

    /// <summary>Every answer of a `show` command for NAME, in order.</summary>
    public static string[] ShownAll(string output, string name) =>
        output.Split('\n').Where(l => l.StartsWith("> " + name + " active=")).ToArray();

    /// <summary>Whether a process started from this folder still runs.</summary>
    public bool Running(string name)
    {
        var pgrep = Process.Start(new ProcessStartInfo("pgrep", "-f \"" + Folder + "/" + name + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
        pgrep.WaitForExit();
        return pgrep.ExitCode == 0;
    }

    public string Saved(string id) => File.ReadAllText(Path.Combine(Folder, "PersistentData", id));
    public string Path_(string relative) => Path.Combine(Folder, relative);

    public void Dispose()
    {
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
