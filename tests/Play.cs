using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the example's scenes with fresh saved data and reads what a player sees.</summary>
static class Play
{
    public static void Open(string scene, params (string key, int value)[] saved)
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Host.Events.Clear();
        Host.Open(scene);
        Host.Frame();
    }

    public static bool Saw(string subject, string what)
    {
        return Host.Events.Any(e => e.Key == subject && e.Value == what);
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMesh>().text;
    }

    public static bool Drawn(string control)
    {
        return GUI.drawn.Any(d => d.StartsWith(control));
    }
}
