using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>Plays one game through the host, in its own process and folder, as a player would.</summary>
static class Game
{
    public static (string Screen, string Log, JObject Save) Play(string commands, string save = null, string dir = null)
    {
        dir ??= Directory.CreateTempSubdirectory().FullName;
        if (save != null) File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), save);
        var host = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        });
        var log = host.StandardError.ReadToEndAsync();
        host.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        host.StandardInput.Close();
        string screen = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return (screen, log.Result, JObject.Parse(File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json"))));
    }
}

static class ScreenText
{
    /// <summary>The last line printed for the object whose path ends with the given one.</summary>
    public static string Line(this string screen, string path) =>
        System.Array.FindLast(screen.Split('\n'), l => l.StartsWith(path + " (") || l.Contains("/" + path + " (")) ?? "";
}
