// The example host: does Unity's part for the game on the stand-in engine. It builds the scenes (Scenes.cs), loads
// HomeScene, runs the frames and takes the player's commands, a line each, from standard input (see the README).
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Commands act only between frames: each one sets input or calls a script, and most then run one
/// frame so the game reacts before the next line is read.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        // The quit flag is checked before each read, so a command that quits ends the loop at
        // once, and end of input stops it too. Replies carry their own line ends, hence Write.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    public static void Start()
    {
        // Reset comes first so that a second call starts from an empty world. LoadScene only
        // queues the load, so the Frame below is what builds HomeScene and starts its scripts.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("HomeScene");
        Frame();
    }

    // Runs one command; returns what it shows, or why it was skipped.
    public static string Run(string line)
    {
        // Runs of spaces are dropped, so a blank line takes the null case. A missing argument
        // throws on words[1] and comes back as skipped.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return "";
                case "wait":
                    Wait(Number(words[1]));
                    return "";
                case "click":
                    return Click(words[1], words.ElementAtOrDefault(2));
                case "type":
                    // The text comes from the raw line, so inner spaces survive: '  type my
                    // folder ' gives 'my  folder'. The four characters cut are the word type
                    // itself. No frame runs.
                    Active<InputField>("input field").text = line.Trim().Substring(4).Trim();
                    return "";
                case "choose":
                    TMP_Dropdown dropdown = Active<TMP_Dropdown>("dropdown");
                    // setNewSettings is then sent by name to every script on the dropdown's
                    // object, and a frame lets the change show.
                    dropdown.value = int.Parse(words[1]);
                    dropdown.gameObject.SendMessage("setNewSettings");
                    Frame();
                    return "";
                case "key":
                    // The key is down for exactly one frame. GetKey and GetKeyDown are true during
                    // it, and the key is up again before the next command.
                    KeyCode key = Enum.Parse<KeyCode>(words[1]);
                    Input.SetKey(key, true);
                    Frame();
                    Input.SetKey(key, false);
                    return "";
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    return "";
                case "drag":
                    Drag(Enum.Parse<KeyCode>(words[1]), Number(words[2]), Number(words[3]));
                    return "";
                case "scroll":
                    Input.mouseScrollDelta = new Vector2(0, Number(words[1]));
                    Frame();
                    Input.mouseScrollDelta = new Vector2(0, 0);
                    return "";
                case "press":
                case "release":
                    // The ?. turns a missing piece list into the same no piece error, and pieces
                    // of unloaded scenes are passed over.
                    GameObject piece = NewGenerator.PieceContainers?.Cast<GameObject>().FirstOrDefault(p => p.name == words[1] && p.scene.isLoaded);
                    (piece ?? throw new ArgumentException("no piece named " + words[1])).SendMessage(words[0] == "press" ? "OnMouseDown" : "OnMouseUp");
                    Frame();
                    return "";
                case "show":
                    return Show();
                default:
                    return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e)
        {
            // Reflection wraps a script's exception in TargetInvocationException, so the inner
            // exception carries the useful message.
            return "skipped: " + (e.InnerException ?? e).Message + "\n";
        }
    }

    private static void Frame()
    {
        Engine.Frame(1 / 60f);
    }

    // Frames at 60 a second, in real time.
    private static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // The frame count is seconds times 60, rounded: wait 0.5 runs 30 frames. After frame n the
        // loop sleeps until n/60 s have passed, so those 30 frames take about half a second. Late
        // frames skip the sleep and catch up.
        for (int frame = 1; frame <= Math.Round(seconds * 60); frame++)
        {
            Frame();
            int ahead = (int)(frame * 1000 / 60.0 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }

    // A button, toggle or slider: the public method on the active script that has it.
    private static string Click(string methodName, string value)
    {
        // Only scripts on objects active in the hierarchy are searched, in creation order. The
        // first one with a public instance method of that name wins, whether it is enabled or not.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                // The word after the method name is converted to the first parameter's type with
                // invariant culture, so 0.5 becomes 0.5f for a float parameter.
                method.Invoke(script, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
                Frame();
                return "";
            }
        }
        return "no active button does " + methodName + "\n";
    }

    private static void Drag(KeyCode button, float x, float y)
    {
        Input.SetKey(button, true);
        Input.SetAxis("Mouse X", x);
        Input.SetAxis("Mouse Y", y);
        Frame();
        Input.SetKey(button, false);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
    }

    private static string Show()
    {
        // Scene names come first, in load order. Then each active root object follows as name
        // [tag] position with two decimals, e.g. Main Camera [MainCamera] (15.00, 21.00, -5.00).
        StringBuilder text = new StringBuilder("scenes:");
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            text.Append(' ').Append(SceneManager.GetSceneAt(i).name);
        }
        text.AppendLine();
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects().Where(root => root.activeInHierarchy))
            {
                text.AppendLine($"{root.name} [{root.tag}] {root.transform.position}");
            }
        }
        foreach (TextMeshProUGUI label in Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            text.AppendLine("text: " + label.text);
        }
        foreach (AudioSource music in Object.FindObjectsOfType<AudioSource>())
        {
            text.AppendLine(music.name + ": " + (music.isPlaying ? "playing" : "stopped"));
        }
        foreach (ParticleSystem particles in Object.FindObjectsOfType<ParticleSystem>())
        {
            text.AppendLine(particles.name + ": " + (particles.isPlaying ? "playing" : "stopped"));
        }
        return text.ToString();
    }

    private static T Active<T>(string what) where T : Component
    {
        // If none is found this throws, and Run reports it as skipped: no active input field.
        return Object.FindObjectsOfType<T>().FirstOrDefault() ?? throw new ArgumentException("no active " + what);
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
