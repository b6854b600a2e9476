// Stand-in for the Unity engine (not Unity): log, stored preferences, the application, animation
// parameters, sound sources with no sound output, gizmos with no renderer, and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>
    /// Kept as key=value lines in a file, PlayerPrefs.txt in the working folder unless the host
    /// names another through path.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit, for the host to end its run; the process goes on.
        /// </summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public class Animator : Component
    {
        Dictionary<string, bool> parameters;

        public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, bool>())[name] = value;

        public void SetTrigger(string name) => SetBool(name, true);

        public bool GetBool(string name) => parameters != null && parameters.TryGetValue(name, out bool value) && value;
    }

    /// <summary>
    /// A blank placeholder: there is no sound here.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        bool paused;

        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop() => isPlaying = paused = false;

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                paused = true;
            }
        }

        /// <summary>
        /// Resumes a paused source only; a stopped one stays stopped.
        /// </summary>
        public void UnPause()
        {
            if (paused)
                Play();
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    /// <summary>
    /// There is no renderer: nothing is drawn.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Ends every object of the current scene; the host builds the new scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            active = new Scene { name = sceneName };
        }
    }
}
