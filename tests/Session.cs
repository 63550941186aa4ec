using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays command lines through the example program as a user would, each test with its own save
/// folder (UNITY_PERSISTENT_DATA_PATH), so a second Play is a new run that resumes from the save.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "city-test-" + Guid.NewGuid().ToString("N"));

    public string Play(string _commands, string _scene = "MainMenu")
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + _scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = Data;
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(_commands.Replace("; ", "\n") + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>The saved value of a PlayerPrefs key, or null.</summary>
    public string Pref(string _key)
    {
        string file = Path.Combine(Data, "PlayerPrefs.txt");
        if (!File.Exists(file)) return null;
        foreach (string line in File.ReadAllLines(file))
            if (line.StartsWith(_key + "\t")) return line.Substring(_key.Length + 1);
        return null;
    }

    /// <summary>The first line of the output that holds the object's name, as show prints it.</summary>
    public static string Line(string _output, string _name)
    {
        Match m = Regex.Match(_output, @"^\s*" + Regex.Escape(_name) + @"\b.*$", RegexOptions.Multiline);
        return m.Success ? m.Value.Trim() : null;
    }

    public void Dispose()
    {
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
