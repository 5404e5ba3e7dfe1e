/*
 * Drives the game from a text script on standard input. Main registers the scenes, loads AppStart
 * and runs one frame, then hands each line to Run. Run either advances simulated time through
 * EngineHost or acts on the scene as a player would and then runs a frame. ShownTexts, Find and
 * the positions command all name objects by PathOf, the slash-joined names from the root, and sort
 * them ordinally so that output and matches come out in the same order on every run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does the Unity player's part. It registers the scenes, loads AppStart, then reads one
/// command a line from standard input and runs the frames on simulated time.
/// </summary>
public static class Program
{
    const string Help = "commands: frames N | seconds S | click PATH | type PATH TEXT | key NAME | joystick X Y | texts | positions NAME | quit";

    public static int Main(string[] args)
    {
        // The scene builders are registered before LoadScene asks for AppStart by name.
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("AppStart");
        EngineHost.Frame();
        Console.WriteLine(Help);

        string line;
        // The loop stops when the engine requests quit, when input ends, or when Run returns
        // false.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }

            Console.WriteLine("> " + line);
            if (!Run(line))
            {
                break;
            }
        }

        Console.WriteLine("host: bye");
        return 0;
    }

    /// <summary>
    /// Runs one command; false ends the program.
    /// </summary>
    public static bool Run(string line)
    {
        // The caller passes a trimmed, non-empty line, so words[0] exists, and repeated spaces
        // yield no empty words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "frames":
                // Parsing with the invariant culture reads "0.5" the same way whatever the
                // machine's locale.
                EngineHost.RunFrames(int.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "seconds":
                EngineHost.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                var button = Find(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("host: no button " + words[1]);
                    break;
                }
                // A frame runs after the handler so the click's effects are in place before the
                // next command.
                button.onClick.Invoke();
                EngineHost.Frame();
                break;
            case "type":
                var input = Find(words[1])?.GetComponent<InputField>();
                if (input == null)
                {
                    Console.WriteLine("host: no input field " + words[1]);
                    break;
                }
                // Words after the path are re-joined with single spaces, so "type Name/Input a  b"
                // sets "a b".
                string text = words.Length > 2 ? string.Join(" ", words.Skip(2)) : string.Empty;
                input.text = text;
                // The text is set first, then onEndEdit gets the same string, as when a user
                // finishes editing.
                input.onEndEdit.Invoke(text);
                EngineHost.Frame();
                break;
            case "key":
                // The name is parsed case-insensitively. The key is held for exactly one frame and
                // released without another frame running.
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                EngineHost.PressKey(key);
                EngineHost.Frame();
                EngineHost.ReleaseKey(key);
                break;
            case "joystick":
                // No frame runs here. The value stays in effect for every later frame until the
                // next joystick command.
                EngineHost.Joystick = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture),
                    float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "texts":
                foreach (var shown in ShownTexts())
                {
                    Console.WriteLine(shown);
                }
                break;
            case "positions":
                // Names are matched by ordinal prefix, so "positions Point_" lists Point_0 to
                // Point_6 under AiPoint.
                foreach (var transform in ActiveTransforms().Where(t => t.name.StartsWith(words[1], StringComparison.Ordinal)))
                {
                    var p = transform.position;
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1:F2} {2:F2} {3:F2}", PathOf(transform), p.x, p.y, p.z));
                }
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine(Help);
                break;
        }

        return true;
    }

    /// <summary>
    /// The texts of the shown forms, as "path: text", in path order.
    /// </summary>
    public static List<string> ShownTexts()
    {
        var texts = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => PathOf(t.transform) + ": " + t.text);
        var inputs = UnityEngine.Object.FindObjectsOfType<InputField>().Select(f => PathOf(f.transform) + ": " + f.text);
        return texts.Concat(inputs).OrderBy(s => s, StringComparer.Ordinal).ToList();
    }

    /// <summary>
    /// The active object at PATH: its whole path from the root, or the end of it.
    /// </summary>
    public static GameObject Find(string path)
    {
        // The first match in path order wins. "Panel/btn" matches the full path "Canvas/Panel/btn"
        // because of the "/" suffix test.
        var found = ActiveTransforms().FirstOrDefault(t =>
        {
            string full = PathOf(t);
            return full == path || full.EndsWith("/" + path, StringComparison.Ordinal);
        });
        return found == null ? null : found.gameObject;
    }

    static IEnumerable<Transform> ActiveTransforms()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().OrderBy(PathOf, StringComparer.Ordinal);
    }

    public static string PathOf(Transform transform)
    {
        // For example, Point_0 under AiPoint gives "AiPoint/Point_0".
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
