using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

/// <summary>
/// Runs the example host on a scene, as the README's start command does, and returns what it printed.
/// </summary>
public static class HostRun
{
    public static string RunIn(string saveFolder, string scene, params string[] commands)
    {
        return RunWith(AppContext.BaseDirectory, null, saveFolder, scene, commands);
    }

    /// <summary>
    /// Runs the program in the given folder, with the ad setting the host reads.
    /// </summary>
    public static string RunWith(string programFolder, string adReady, string saveFolder, string scene, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", "Example.dll " + scene + " \"" + saveFolder + "\"")
        {
            WorkingDirectory = programFolder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["AD_READY"] = adReady;
        using (var process = Process.Start(start))
        {
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (var command in commands)
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Close();
            process.WaitForExit();
            return output.Result;
        }
    }

    public static string Run(string scene, params string[] commands)
    {
        return RunIn(NewSaveFolder(), scene, commands);
    }

    /// <summary>
    /// A copy of the program whose GameConfig resource the test has changed.
    /// </summary>
    public static string ProgramWithGameConfig(Func<string, string> change)
    {
        var folder = NewSaveFolder();
        foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(folder, Path.GetRelativePath(AppContext.BaseDirectory, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        var config = Path.Combine(folder, "Resources", "GameConfig.json");
        File.WriteAllText(config, change(File.ReadAllText(config)));
        return folder;
    }

    public static string NewSaveFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "slots-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// A save folder holding the NewUser resource as changed by the test.
    /// </summary>
    public static string SaveUser(Action<JObject> change)
    {
        var user = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "NewUser.json")));
        change(user);
        var folder = NewSaveFolder();
        File.WriteAllText(Path.Combine(folder, "user.json"), user.ToString());
        return folder;
    }

    public static JObject SavedUser(string folder)
    {
        return JObject.Parse(File.ReadAllText(Path.Combine(folder, "user.json")));
    }

    /// <summary>
    /// The line that "show" printed for the object, the last one when it was shown more than once.
    /// </summary>
    public static string Line(string output, string name)
    {
        return output.Split('\n').Select(l => l.Trim()).LastOrDefault(l => l.StartsWith(name + " "));
    }
}
