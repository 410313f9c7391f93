// The host's part of the start: loads "Intro", then runs one typed command a line on the engine
// stand-in's frames and prints the state after each, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
SceneManager.LoadScene("Intro");
// Fills Engine.scenes with the scene builders; LoadScene only marks "Intro" as pending, so nothing
// exists until a frame runs.
Host.Run("wait 0.04");
Console.WriteLine(Host.State());
// Stops once a script calls Application.Quit or standard input ends, since ReadLine then gives
// null.
for (string line; !Application.quitAsked && (line = Console.ReadLine()) != null;)
{
    Host.Run(line);
    Console.WriteLine(Host.State());
}

public static class Host
{
    public static void Run(string line)
    {
        // Splits on single spaces, so a doubled space leaves an empty word, changes the word count
        // and makes the line fall through to "not a command".
        var word = line.Trim().Split(' ');
        // The last word is tried as seconds in invariant culture, so "0.5" parses whatever the
        // machine's locale is; only wait and hold use it.
        bool timed = float.TryParse(word[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds);
        switch (word[0])
        {
            case "wait" when word.Length == 2 && timed:
                Frames(seconds);
                break;
            case "hold" when word.Length == 3 && timed:
                // Arrow names become axis values: Left gives Horizontal -1 and Down gives Vertical
                // -1; any other name is held as a button.
                if (word[1] is "Left" or "Right")
                    Input.Hold("Horizontal", word[1] == "Left" ? -1 : 1);
                else if (word[1] is "Up" or "Down")
                    Input.Hold("Vertical", word[1] == "Down" ? -1 : 1);
                else
                    Input.Hold(word[1]);
                Frames(seconds);
                break;
            // Holds the key for exactly one frame, which is the frame in which GetButtonDown
            // reports it.
            case "key" when word.Length == 2:
                Input.Hold(word[1]);
                Frames(Time.deltaTime);
                break;
            case "type" when word.Length > 1:
                // Every active InputField gets the text after "type " (five characters) with inner
                // spaces kept, so "type Van Helsing" sets "Van Helsing".
                foreach (var field in Object.FindObjectsOfType<InputField>())
                    field.text = line.Trim().Substring(5);
                break;
            case "click" when word.Length == 2:
                var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                // Takes the first active behaviour whose own type declares a public instance
                // method of that name; inherited methods are not matched.
                var button = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(word[1], flags) != null);
                if (button == null)
                    Console.WriteLine("no active button calls " + word[1]);
                else
                    Engine.Frame(() => button.GetType().GetMethod(word[1], flags).Invoke(button, null));
                break;
            default:
                Console.WriteLine("not a command: " + line);
                break;
        }
    }

    static void Frames(float seconds)
    {
        // The frame count is seconds over 0.02, rounded: 0.5 gives 25 frames and 0.04 gives 2. It
        // stops early if the game quits.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Application.quitAsked; i--)
            Engine.Frame();
        // Held input lasts only for this one command.
        Input.Release();
    }

    public static string State()
    {
        var state = new StringBuilder($"{Engine.scene} at {Time.time:0.00} s");
        // A Transform is each object's first component, so it opens the object's line and that
        // object's other components append to it; unmatched components add nothing.
        foreach (var c in Object.FindObjectsOfType<Component>())
            state.Append(c switch
            {
                Transform t => $"\n  {t.gameObject.name} ({t.position.x:0.##}, {t.position.y:0.##})",
                Text t => $" \"{t.text}\"",
                Image i => $" fill {i.fillAmount:0.##}",
                InputField f => $" [{f.text}]",
                RawImage { texture: MovieTexture { isPlaying: true } } => " movie playing",
                AudioSource { isPlaying: true } => " sound playing",
                Animator a => " " + a,
                _ => ""
            });
        // The scripts' static scores and states end the report.
        return state.Append($"\nPoints {PlayerBehaviour.Points} Kills {PlayerBehaviour.Kills} KillBoss {PlayerBehaviour.KillBoss}"
            + $" status {PlayerBehaviour.status} DM {BarsBehaviour.DM} LM {BarsBehaviour.LM} state {GameController.currentState}").ToString();
    }
}
