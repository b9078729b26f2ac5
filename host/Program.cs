// The start program: plays the engine's part. It builds each scene when it is loaded (Scenes.cs), runs
// the frames and turns the commands typed on standard input into taps, keys, moves and collisions.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Scenes.NewGame resets the engine and every ad stub, loads "Splash" and runs one frame, so the
// splash scene is built and awake before the first command is read.
Scenes.NewGame();
string line;
// The session ends at the end of standard input, or once Application.quitRequested turns true
// after a command's frames.
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    try
    {
        Host.Do(line);
    }
    catch (Exception e)
    {
        // Click calls through reflection, which wraps a script's exception in a
        // TargetInvocationException, so the inner message is printed. A failing command only
        // prints an error, and the loop goes on reading.
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}

public static class Host
{
    const string Help = @"commands:
  click Type.Method [arg]  a tap: calls that public method on the active component of that type
  key Escape|Home          holds the key for one frame
  wait S                   runs S seconds of frames
  move Name x y z          puts the named object there
  hit Name OtherName       the first object collides with the second
  state                    the scene, active objects, texts, slider, toggles, level buttons and saved settings
  help                     this list";

    /// <summary>
    /// The PlayerPrefs keys that state prints, each read as an int.
    /// </summary>
    static readonly string[] Keys = { "Sound", "Music", "Cash", "First Play", "LevelNum", "Level_Comp", "level", "Level Number", "Robot", "isfirst" };

    /// <summary>Carries out one command. A tap, a move or a hit happens within one frame.</summary>
    public static void Do(string line)
    {
        // Runs of spaces count as one separator. An empty or blank line yields no words, so
        // FirstOrDefault gives null and the command does nothing.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case null:
                return;
            case "click":
                // The argument is null when the command has only two words; Click uses it only if
                // the method takes a parameter.
                Click(word[1], word.ElementAtOrDefault(2));
                break;
            case "key":
                Input.Hold(Enum.Parse<KeyCode>(word[1]));
                return;
            case "wait":
                // Seconds become whole frames of PlayerLoop.step (0.02 s): "wait 1" runs 50
                // frames, and anything under half a step rounds to 0 and runs none.
                PlayerLoop.Run((int)MathF.Round(Number(word[1]) / PlayerLoop.step));
                return;
            case "move":
                Find(word[1]).transform.position = new Vector3(Number(word[2]), Number(word[3]), Number(word[4]));
                break;
            case "hit":
                // The first object's components receive OnCollisionEnter with a Collision made
                // from the second object, as if the two had touched.
                Find(word[1]).SendMessage("OnCollisionEnter", new Collision(Find(word[2])));
                break;
            case "state":
                State();
                return;
            default:
                Console.WriteLine(Help);
                return;
        }
        // Only click, move and hit get here. Each is followed by one frame, so Update and the
        // end-of-frame work (a pending scene load, due destroys) see the change at once. key,
        // wait, state and help return before this line.
        PlayerLoop.Run(1);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Only objects active in the hierarchy are found, so a name under a hidden parent also gives
    /// this error.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void Click(string target, string arg)
    {
        // The type is looked up by its bare name in the assembly that holds GameManager.
        var type = typeof(GameManager).Assembly.GetType(target.Split('.')[0]) ?? throw new ArgumentException("no type " + target);
        // When several active objects carry the type, the first one found receives the tap.
        var component = Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + type.Name);
        var method = type.GetMethod(target.Split('.')[1]) ?? throw new ArgumentException("no method " + target);
        var parameter = method.GetParameters().FirstOrDefault()?.ParameterType;
        // Only the first parameter is filled. An enum is parsed by member name, and any other type
        // is converted from the text, so "3" becomes 3 for an int parameter.
        method.Invoke(component, parameter == null ? null : new[] { parameter.IsEnum ? Enum.Parse(parameter, arg) : Convert.ChangeType(arg, parameter, CultureInfo.InvariantCulture) });
    }

    static void State()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Lists every GameObject that is active in the hierarchy, in creation order.
        Console.WriteLine("active: " + string.Join(", ", Object.FindObjectsOfType<GameObject>().Select(g => g.name)));
        foreach (var text in Object.FindObjectsOfType<Text>())
            Console.WriteLine($"{text.name}: {text.text}");
        foreach (var slider in Object.FindObjectsOfType<Slider>())
            Console.WriteLine($"{slider.name}: {slider.value}");
        foreach (var toggle in Object.FindObjectsOfType<Toggle>())
            Console.WriteLine($"{toggle.name} on: {toggle.isOn}");
        // One line for each active LevelLoader, showing which of its level buttons can be pressed.
        foreach (var loader in Object.FindObjectsOfType<LevelLoader>())
            Console.WriteLine("level buttons interactable: " + string.Join(" ", loader.Levels.Select(b => $"{b.name}={b.interactable}")));
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", Keys.Select(k => $"{k}={PlayerPrefs.GetInt(k)}")));
    }
}
