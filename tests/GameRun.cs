using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One engine in the process: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does: a fresh engine, the host's scene registration, AppStart loaded,
/// frames run. The game's static caches are cleared first, as a new process would have them.
/// </summary>
public static class GameRun
{
    public static string Start(string prefsFolder = null)
    {
        Fresh();
        prefsFolder = prefsFolder ?? NewPrefsFolder();
        PlayerPrefs.Folder = prefsFolder;
        Scenes.Register();
        SceneManager.LoadScene("AppStart");
        EngineHost.RunFrames(10);
        return prefsFolder;
    }

    /// <summary>A fresh engine and game statics with no scene, for tests that build their own objects.</summary>
    public static void Fresh()
    {
        EngineHost.Reset();
        ClearStatics();
    }

    public static string NewPrefsFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "sheep-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    static void ClearStatics()
    {
        Clear(typeof(GameKernel), "Instance", "_resourceMgr", "_audioMgr", "_dataCenter", "_resBinData");
        Clear(typeof(UIManager), "_instance");
        Clear(typeof(PointPath), "Instance");
        Clear(typeof(SkinPeopleCreateSystem), "EffectGoPool");
        // Its helper object went with the last game: false makes SdkLoader.init make a new one.
        Clear(typeof(ThreadUtil), "m_runOnMainThreadFunc");
        Clear(typeof(ThreadUtil).GetNestedType("MainThreadDispatcher", BindingFlags.NonPublic), "helperCreated");
    }

    /// <summary>
    /// Runs action with standard output and error captured into one text, then restores them.
    /// </summary>
    public static string Captured(Action action)
    {
        TextWriter output = Console.Out;
        TextWriter error = Console.Error;
        var captured = new StringWriter();
        Console.SetOut(captured);
        Console.SetError(captured);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return captured.ToString();
    }

    static void Clear(Type type, params string[] names)
    {
        foreach (string name in names)
        {
            type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, null);
        }
    }
}
