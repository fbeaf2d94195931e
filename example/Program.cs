/*
 * Runs the game from a console. It registers the scenes, loads the main menu, then reads typed
 * commands and turns each one into simulated key holds, waits, button clicks or slider changes
 * that advance the engine by frames. After each command it recognises, it prints a text view of
 * the active scene. Command parses one lowercased, split line and returns false for anything it
 * cannot match, so Main can report the line as unknown. Print scans all active components afresh
 * each time, so it shows whatever the last frames changed.
 */
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace NucleusCity.Example
{
    // The host's part: loads the first scene, then runs frames on typed commands and prints what the screen shows.
    public static class Program
    {
        /// <summary>
        /// Only these typed words map to keys, and any other single word is an unknown command. The
        /// keys are lowercase because Main lowercases every line before lookup.
        /// </summary>
        private static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
        {
            ["a"] = KeyCode.A, ["d"] = KeyCode.D, ["e"] = KeyCode.E, ["s"] = KeyCode.S, ["w"] = KeyCode.W,
            ["space"] = KeyCode.Space, ["enter"] = KeyCode.Return, ["esc"] = KeyCode.Escape,
            ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow,
            ["1"] = KeyCode.Alpha1, ["2"] = KeyCode.Alpha2, ["3"] = KeyCode.Alpha3, ["4"] = KeyCode.Alpha4, ["5"] = KeyCode.Alpha5,
        };

        public static void Main()
        {
            Scenes.Register();
            SceneManager.LoadScene("Main Menu");
            // LoadScene only queues the scene until a frame ends, so frames must run before the
            // first Print has anything to show.
            Engine.Frames(2);
            System.Console.WriteLine("Commands: a key (e, esc, 1, up...), hold <key> <frames>, wait <seconds>, click <button>, slider <name> <value>, quit");
            Print();
            string line;
            // The loop ends on any of three things: the game calling Application.Quit, the end of
            // input (ReadLine returns null), or a typed quit.
            while (!Application.quitRequested && (line = System.Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // Words are lowercased and split on spaces with empty entries dropped, so "Hold  W
                // 10" becomes hold, w, 10.
                if (Command(line.Trim().ToLowerInvariant().Split(' ', System.StringSplitOptions.RemoveEmptyEntries)))
                {
                    Print();
                }
                else
                {
                    System.Console.WriteLine("Unknown command: " + line);
                }
            }
            System.Console.WriteLine(Application.quitRequested ? "The game quit." : "Bye.");
        }

        private static bool Command(string[] words)
        {
            // A bare key name is a one-frame tap.
            if (words.Length == 1 && keys.TryGetValue(words[0], out KeyCode key))
            {
                Hold(key, 1);
            }
            else if (words.Length == 3 && words[0] == "hold" && keys.TryGetValue(words[1], out key) && int.TryParse(words[2], out int frames))
            {
                Hold(key, frames);
            }
            else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Engine.Seconds(seconds);
            }
            else if (words.Length >= 2 && words[0] == "click" && Find<Button>(string.Join(" ", words, 1, words.Length - 1)) is Button button)
            {
                button.onClick.Invoke();
                // One frame lets the game react to the click before Print runs.
                Engine.Frame();
            }
            else if (words.Length == 3 && words[0] == "slider" && Find<Slider>(words[1]) is Slider slider
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                slider.value = value;
                Engine.Frame();
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The key is pressed before the frames and released after them, so it counts as held for
        /// every one of those frames.
        /// </summary>
        private static void Hold(KeyCode key, int frames)
        {
            Engine.Press(key);
            Engine.Frames(frames);
            Engine.Release(key);
        }

        /// <summary>
        /// Returns the first active component of type T whose object name, lowercased, equals name,
        /// or null if there is none. The name must already be lowercase, as Command passes it.
        /// </summary>
        private static T Find<T>(string name) where T : Component
        {
            foreach (T found in Object.FindObjectsOfType<T>())
            {
                if (found.name.ToLowerInvariant() == name)
                {
                    return found;
                }
            }
            return null;
        }

        private static void Print()
        {
            List<string> shown = new List<string>();
            // The heading is the scene name, plus "(paused)" when an active GameManager reports
            // paused.
            System.Console.WriteLine("== " + SceneManager.GetActiveScene().name + (Object.FindObjectOfType<GameManager>() is GameManager gm && gm.paused ? " (paused)" : ""));
            if (Object.FindObjectOfType<Player>() is Player player)
            {
                System.Console.WriteLine($"Player: x={player.transform.position.x:0.00} {player.GetComponent<Animationer>().GetAnim()} facing {player.GetPlayerDir()}");
            }
            // Trigger boxes mark the interactables, doors and activators that Scenes places, so
            // listing them with their x gives a rough map of the level.
            foreach (BoxCollider trigger in Object.FindObjectsOfType<BoxCollider>())
            {
                if (trigger.isTrigger)
                {
                    shown.Add($"{trigger.name} x={trigger.transform.position.x:0.0}");
                }
            }
            System.Console.WriteLine("Around: " + string.Join(", ", shown));
            shown.Clear();
            foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>())
            {
                // Button labels are skipped here because they appear as [label] below, and empty
                // texts are skipped too. Trailing newlines are trimmed, and each remaining line is
                // indented.
                if (text.GetComponent<Button>() == null && text.text != "")
                {
                    System.Console.Write("  | " + text.text.TrimEnd('\n').Replace("\n", "\n  | ") + "\n");
                }
            }
            foreach (Button button in Object.FindObjectsOfType<Button>())
            {
                // The label comes from the TextMeshProUGUI on the button's own object, which
                // NewButton always adds.
                shown.Add("[" + button.GetComponent<TextMeshProUGUI>().text + "]");
            }
            foreach (Slider slider in Object.FindObjectsOfType<Slider>())
            {
                // Sliders share the Buttons line, with their value shown to at most two decimals,
                // for example "Music slider 0.5".
                shown.Add(slider.name + " slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            System.Console.WriteLine("Buttons: " + string.Join(" ", shown));
            shown.Clear();
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying)
                {
                    shown.Add($"{source.clip.name} {source.time:0.0}s");
                }
            }
            System.Console.WriteLine("Playing: " + string.Join(", ", shown));
            shown.Clear();
            foreach (Animator animator in Object.FindObjectsOfType<Animator>())
            {
                // An animator that has never been played has a null state, so it is left out.
                if (animator.state != null)
                {
                    shown.Add(animator.name + " " + animator.state);
                }
            }
            // GetFloat leaves the out value at 0 when the parameter was never set, so unset
            // volumes print as 0.0 dB.
            Scenes.mixer.GetFloat("musicVolume", out float music);
            Scenes.mixer.GetFloat("sfxVolume", out float sfx);
            System.Console.WriteLine("Animations: " + string.Join(", ", shown));
            System.Console.WriteLine($"Mixer: music {music:0.0} dB, sfx {sfx:0.0} dB");
        }
    }
}
