/*
 * Base for the scene tests: Start points PlayerPrefs at a new temp file, seeds it, sends console
 * output to log, builds the scene and runs one engine step. The helpers find objects under Canvas
 * by path. Parallel runs are turned off because the prefs path, the console streams and the
 * singletons are shared across the process.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example host's scene on a PlayerPrefs file of its own.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected GameObject scene;

    protected void Start(params (string key, int value)[] prefs)
    {
        // A new temp file per test keeps saved progress from leaking between tests, and seeding it
        // before the build lets startup read the values.
        PlayerPrefs.path = Path.GetTempFileName();
        foreach ((string key, int value) in prefs)
            PlayerPrefs.SetInt(key, value);
        // Console output is redirected before the scene is built, so startup messages such as
        // sign-ins also reach log.
        Console.SetOut(log);
        scene = Scene.Build();
        Engine.Run(Engine.step);
    }

    protected T Find<T>(string path) => scene.transform.Find("Canvas/" + path).GetComponent<T>();

    protected string Text(string path) => Find<Text>(path).text;

    protected bool Shown(string path) => scene.transform.Find("Canvas/" + path).gameObject.activeInHierarchy;

    /// <summary>
    /// Holds the microphone button, then lets go; the speech stand-in hears the words.
    /// </summary>
    protected void Say(string words)
    {
        SpeekControly.nInstace.ClickDown();
        // Holds the button for one engine second before letting go.
        Engine.Run(1);
        // The words are read from console input when the button is released, and the newline ends
        // that line.
        Console.SetIn(new StringReader(words + "\n"));
        SpeekControly.nInstace.ClickUp();
        Engine.Run(Engine.step);
    }

    /// <summary>
    /// The passage with its symbols removed, which is what a perfect reading says.
    /// </summary>
    protected string Passage() => string.Concat(ShowTextControy.nInstace.RemoveSymbol(ShowTextControy.nInstace.ShowText.text.ToCharArray()));

    /// <summary>
    /// Counts the active children of the star row.
    /// </summary>
    protected int Stars()
    {
        Transform stars = scene.transform.Find("Canvas/CGPanel/PassLevePanel/XX");
        int shown = 0;
        for (int i = 0; i < stars.childCount; i++)
            shown += stars.GetChild(i).gameObject.activeSelf ? 1 : 0;
        return shown;
    }
}
