// Stand-in for Unity's Input, Time, Application, PlayerPrefs, Debug, Mathf and SceneManager.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum KeyCode { A, D, E, S, W, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Any axis other than "Horizontal" gives 0 in this stub, including "Vertical", which
        /// Unity's default input setup maps to W/S and the up and down arrows.
        /// </summary>
        public static float GetAxisRaw(string axis)
        {
            float value = 0f;
            if (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow))
            {
                value += 1f;
            }
            if (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow))
            {
                value -= 1f;
            }
            return axis == "Horizontal" ? value : 0f;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// Quit only sets quitRequested here, where a Unity player closes the application.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)System.Math.Log10(f);
    }

    // Floats kept as "key=value" lines in one file, so that settings outlive a restart.
    public static class PlayerPrefs
    {
        private static string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, float> values;

        internal static void Use(string path)
        {
            file = path;
            values = null;
        }

        private static Dictionary<string, float> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, float>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] parts = line.Split('=');
                        values[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
                    }
                }
            }
            return values;
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);

        public static float GetFloat(string key) => Values().TryGetValue(key, out float value) ? value : 0f;

        /// <summary>
        /// Every SetFloat rewrites the whole file at once in this stub, whereas Unity keeps changes
        /// in memory until PlayerPrefs.Save or the application quits.
        /// </summary>
        public static void SetFloat(string key, float value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, float> entry in values)
            {
                lines.Add(entry.Key + "=" + entry.Value.ToString(CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(file, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        internal static void Loaded(string name)
        {
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}
