using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a freshly loaded scene, with time running, no input held and stored
/// preferences of its own.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        SceneManager.LoadScene("Test");
        Time.timeScale = 1f;
        Input.SetAxis("Horizontal", 0f);
        string prefs = Path.Combine(Path.GetTempPath(), "PlayerPrefs-tests.txt");
        File.Delete(prefs);
        PlayerPrefs.path = prefs;
    }

    /// <summary>
    /// Runs frames at 60 a second.
    /// </summary>
    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < (int)(seconds * 60f + 0.5f); frame++)
            Engine.Frame(1f / 60f);
    }

    protected static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame(1f / 60f);
    }

    protected static GameObject Tagged(string tag)
    {
        var obj = new GameObject(tag) { tag = tag };
        obj.AddComponent<BoxCollider2D>();
        return obj;
    }
}
