/*
 * Drives the example's scenes from xUnit tests through a static engine. Start resets it with a
 * preferences file and loads a scene. Key, Click and WalkTo feed input and advance frames, and the
 * lookups read back components, dialogue text, button labels and playing audio. Every lookup
 * searches the loaded scene again, so each call sees whatever the last frames left.
 */
using System.Collections.Generic;
using System.IO;
using NucleusCity.Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NucleusCity.Tests
{
    // Plays the example's scenes as a player would: keys pressed, buttons clicked, frames run.
    public static class Game
    {
        /// <summary>
        /// Path of the preferences file passed to Engine.Reset by the most recent Start.
        /// </summary>
        public static string prefsFile;

        // A fresh engine; levels start from the intro's GameManager, as the game does.
        public static void Start(string scene, string prefs = null)
        {
            // Without a given path, each start gets its own temp file named with a new GUID, so
            // separate starts never share a file.
            prefsFile = prefs ?? Path.Combine(Path.GetTempPath(), "nucleus-prefs-" + System.Guid.NewGuid() + ".txt");
            Engine.Reset(prefsFile);
            Scenes.Register();
            // Any other scene first loads Intro and runs one frame before the target scene loads.
            if (scene != "Main Menu" && scene != "Intro")
            {
                SceneManager.LoadScene("Intro");
                Engine.Frame();
            }
            SceneManager.LoadScene(scene);
            Engine.Frames(8);
        }

        public static void Key(KeyCode key, int frames = 1)
        {
            // The key stays held for the given number of frames, and one more frame runs after the
            // release.
            Engine.Press(key);
            Engine.Frames(frames);
            Engine.Release(key);
            Engine.Frame();
        }

        public static void Click(string name)
        {
            // Named returns null when no Button has this name, so the call then throws instead of
            // clicking nothing.
            Named<Button>(name).onClick.Invoke();
            Engine.Frame();
        }

        public static T Named<T>(string name) where T : Component
        {
            // Returns the first match among all found T components, or null when none has the
            // name.
            return System.Array.Find(Object.FindObjectsOfType<T>(), found => found.name == name);
        }

        public static Player Player => Object.FindObjectOfType<Player>();
        public static GameManager Manager => Object.FindObjectOfType<GameManager>();
        public static string Scene => SceneManager.GetActiveScene().name;

        public static string Lines()
        {
            TextMeshProUGUI lines = Named<TextMeshProUGUI>("Lines");
            // Gives an empty string when no Lines text exists, so tests can assert that dialogue
            // has closed.
            return lines == null ? "" : lines.text;
        }

        public static List<string> Buttons()
        {
            List<string> shown = new List<string>();
            foreach (Button button in Object.FindObjectsOfType<Button>())
            {
                // The label is read from a text component on the button's own object, not from a
                // child.
                shown.Add(button.GetComponent<TextMeshProUGUI>().text);
            }
            return shown;
        }

        // Walks the player with A (towards +x) or D until it stands inside the trigger at x.
        public static void WalkTo(float x)
        {
            KeyCode key = x > Player.transform.position.x ? KeyCode.A : KeyCode.D;
            Engine.Press(key);
            // Stops within 0.3 units of x or after 600 frames, whichever comes first; Player is
            // looked up again on every check.
            for (int i = 0; i < 600 && System.Math.Abs(Player.transform.position.x - x) > 0.3f; i++)
            {
                Engine.Frame();
            }
            Engine.Release(key);
            // Twenty frames run after the release before control returns.
            Engine.Frames(20);
        }

        // Walks to the sphere in Environment and talks until its first choice shows.
        public static void SphereChoices()
        {
            WalkTo(3f);
            // The first E starts the talk and the second advances it to the choice.
            Key(KeyCode.E);
            Key(KeyCode.E);
        }

        public static bool Playing(string clip)
        {
            // True if any source that is playing has a clip with this name.
            return System.Array.Exists(Object.FindObjectsOfType<AudioSource>(), source => source.isPlaying && source.clip.name == clip);
        }
    }
}
