using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its objects in the scene as the engine would, with the log captured, and leaves
/// nothing behind: the scene is unloaded, the kept LevelsManager destroyed, the saved prefs cleared.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
    }

    public virtual void Dispose()
    {
        SceneManager.LoadScene("empty");
        if (LevelsManager.Instance) UnityEngine.Object.Destroy(LevelsManager.Instance.gameObject);
        PlayerPrefs.DeleteAll();
        Console.SetOut(console);
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    protected static T Make<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    protected static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    protected static void Frame(float seconds = 0.02f)
    {
        Engine.PlayFrame(seconds);
    }

    protected static void Dispatch(string eventName)
    {
        EventDispatcher.Instance.Dispatch(eventName);
    }
}
