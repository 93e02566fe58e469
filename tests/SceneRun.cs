using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Runs the start (examples/Scenes) on a scene with typed commands, as a user does.</summary>
static class SceneRun
{
    /// <summary>The output of the start given these commands, from PlayerPrefs holding these keys.</summary>
    public static string Run(string scene, string commands, params (string key, object value)[] prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs.Select(p => p.key + (p.value is float ? "\tfloat\t" : "\tint\t") + p.value));
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
        start.ArgumentList.Add(typeof(Scenes.Program).Assembly.Location);
        start.ArgumentList.Add(scene);
        start.Environment["PLAYERPREFS_FILE"] = file;
        using Process p = Process.Start(start);
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        File.Delete(file);
        return output;
    }

    public static string Game(string commands, params (string, object)[] prefs) => Run("game", "frames 1; " + commands, prefs);

    /// <summary>The values a member shows in the output, in order (from show and prefs lines).</summary>
    public static string[] Values(string output, string member) =>
        Regex.Matches(output, @"(?<!\w)" + Regex.Escape(member) + @"(?:=| = )((?:RGBA)?\([^)]*\)|\[[^\]]*\]|""[^""]*""|[^,\n]*)")
            .Select(m => m.Groups[1].Value.Trim()).ToArray();

    public static string Last(string output, string member) => Values(output, member).LastOrDefault();

    public static float Number(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>The lines of a label, from show.</summary>
    public static string[] Label(string output, string name) =>
        output.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).Trim()).ToArray();
}
