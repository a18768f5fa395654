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
