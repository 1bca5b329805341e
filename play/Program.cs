// The start: does Unity's part for the game's scripts. It loads the scenes that Scenes builds, starting
// with Intro, runs frames of the engine stand-in and takes one typed command a line (see README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Must run before the first Load, which looks the name up in Engine.scenes and only prints that
// the level couldn't be loaded when the name is absent.
Scenes.Register();
if (args.Length > 0)
{
    // A number as first argument seeds the game's randomness, so the same input replays the same
    // game; any other argument makes int.Parse throw.
    UnityEngine.Random.InitState(int.Parse(args[0]));
}
Engine.Load("Intro");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.FirstOrDefault(), argument = words.ElementAtOrDefault(1);
    // Key names match without regard to case, so "tap a" gives KeyCode.A; an unknown or missing
    // name leaves None, and hold, release and tap then fall through to the usage line.
    KeyCode key = Enum.TryParse(argument, true, out KeyCode k) ? k : KeyCode.None;
    switch (command)
    {
        case "mouse" when words.Length == 3:
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            break;
        case "hold" when key != KeyCode.None:
            Input.Hold(key);
            break;
        case "release" when key != KeyCode.None:
            Input.Release(key);
            break;
        case "tap" when key != KeyCode.None:
            Input.Tap(key);
            break;
        case "click" when argument != null:
            // Only an object active in the hierarchy counts, so a button under a hidden menu
            // reports no active button.
            Button button = Engine.objects.Where(g => g.name == argument && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button == null)
            {
                Console.WriteLine("no active button " + argument);
                break;
            }
            button.onClick.Invoke();
            break;
        case "run":
            // Each frame adds 0.02 s times timeScale to game time, so "run 50" is one second at
            // timeScale 1; a Quit stops the loop early.
            for (int i = int.Parse(argument ?? "1"); i > 0 && !Engine.quit; i--)
            {
                Engine.Frame();
            }
            break;
        case "show":
            Show();
            break;
        case null:
            break;
        default:
            Console.WriteLine("commands: mouse X Y | hold KEY | release KEY | tap KEY | click BUTTON | run [N] | show");
            break;
    }
}

static void Show()
{
    Console.WriteLine($"level {Application.loadedLevelName}, time {Time.time:0.00}, timeScale {Time.timeScale}, cursor {(Screen.showCursor ? "shown" : "hidden")}");
    foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
    {
        Vector3 p = g.transform.position, right = g.transform.rotation * Vector3.right;
        // The angle is that of the object's x axis measured from world x, in degrees: a quarter
        // turn about z prints 90.
        string s = $"  {g.name} [{g.tag}] ({p.x:0.00}, {p.y:0.00}) rot {Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg:0}";
        Text text = g.GetComponent<Text>();
        if (text != null && text.enabled)
        {
            s += $" text \"{text.text}\" {text.color}";
        }
        s += g.GetComponent<TextMesh>() is TextMesh mesh ? $" text \"{mesh.text}\"" : "";
        s += g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite ? $" sprite {sprite.color}" : "";
        s += g.GetComponent<Light>() is Light light ? $" light {light.color}" : "";
        s += g.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying ? $" playing {audio.clip.name}" : "";
        // Newlines are escaped so each object stays on one line.
        Console.WriteLine(s.Replace("\n", "\\n"));
    }
}
