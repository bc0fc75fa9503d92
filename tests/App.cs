using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The app as a user runs it: the example's player, its scenes and typed commands.</summary>
public class App
{
    public readonly Player Player;

    static readonly string shipped = Resources.root;
    static string nextRoot;

    /// <summary>A copy of the shipped data that the next App reads, for a test to change.</summary>
    public static string CopyResources()
    {
        nextRoot = Path.Combine(Path.GetTempPath(), "app-resources-" + Guid.NewGuid().ToString("N"));
        foreach (var file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(nextRoot, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        return nextRoot;
    }

    public App(params string[] commands)
    {
        Console.SetError(TextWriter.Null);
        Resources.root = nextRoot ?? shipped;
        nextRoot = null;
        Screen.width = 1366;
        Screen.height = 768;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.quitRequested = false;
        Player = new Player(TextWriter.Null);
        Do(commands);
    }

    public App Do(params string[] commands)
    {
        foreach (var c in commands) Player.Run(c);
        return this;
    }

    public string Show() => Player.Show();
    public GameObject Find(string name) => Player.Find(name);
    public T Get<T>(string name) => Find(name).GetComponent<T>();
    public string Text(string name) => Get<Text>(name).text;
    public bool Shown(string name) => Find(name) is GameObject go && go.activeInHierarchy && go.transform.localScale.x != 0;

    /// <summary>The line that show prints for an object.</summary>
    public string Line(string name) => Show().Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));
}
