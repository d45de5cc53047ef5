using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example program as a user does, with its own prefs file, and gives back what it printed
// for each line: [0] is the start, [k] the k-th line with the screen after it.
public static class Game
{
    public static string NewPrefs(string json = "{}")
    {
        string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "prefs.json");
        File.WriteAllText(file, json);
        return file;
    }

    public static string[][] Run(string prefs, string adsSetting, params string[] lines)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.WorkingDirectory = Path.GetDirectoryName(prefs);
        start.Environment["PLAYERPREFS_FILE"] = prefs;
        if (adsSetting != null)
        {
            start.Environment[adsSetting] = "1";
        }
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(string.Join("\n", lines) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output.Split("\n> ").Select(part => part.Split('\n')).ToArray();
        }
    }

    // For the in-process tests: a fresh prefs file.
    public static void FreshPrefs()
    {
        PlayerPrefs.FilePath = NewPrefs();
    }
}
