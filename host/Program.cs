using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: reads saved progress from the file named by the first argument, builds the scene,
/// runs one command a line from standard input, and saves progress at the end.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.OpenPrefs(args.Length > 0 ? args[0] : "prefs.json");
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            if (!line.StartsWith("#"))
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// One command, split into words.
    /// </summary>
    public static void Run(string[] words)
    {
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        switch (words[0])
        {
            case "click" when words.Length == 2 || words.Length == 3 && numbers[1] >= 0:
                Click(words[1], words.Length == 3 ? (int)numbers[1] : 0);
                break;
            case "drag" when numbers.Length == 4 && !numbers.Any(float.IsNaN):
                Engine.SetMouse(true, new Vector2(numbers[0], numbers[1]));
                Engine.Frame();
                Engine.SetMouse(true, new Vector2(numbers[2], numbers[3]));
                Engine.Frame();
                Engine.SetMouse(false, new Vector2(numbers[2], numbers[3]));
                Engine.Frame();
                break;
            case "hit" when words.Length == 3:
                Hit(words[1], words[2]);
                break;
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                Engine.Run(numbers[0]);
                break;
            case "show" when words.Length == 1:
                foreach (var text in Engine.Objects.Select(go => go.GetComponent<Text>()).Where(t => t != null))
                    Console.WriteLine(text.name + ": " + text.text);
                break;
            default:
                Console.WriteLine("usage: click NAME [N] | drag X1 Y1 X2 Y2 | hit BULLET TARGET | wait SECONDS | show | # comment");
                break;
        }
    }

    /// <summary>
    /// A click, like a contact, happens in a frame of its own.
    /// </summary>
    static void Click(string name, int index)
    {
        var button = Engine.Objects.Where(go => go.name == name).Select(go => go.GetComponent<Button>()).Where(b => b != null && b.enabled).ElementAtOrDefault(index);
        if (button == null)
            Console.WriteLine("no active button " + name + " " + index);
        else
        {
            button.onClick.Invoke();
            Engine.Frame();
        }
    }

    /// <summary>
    /// The newest active object named bullet that can still touch (a stuck spear cannot) touches the collider of the newest active object at
    /// path target (Name or Parent/Child).
    /// </summary>
    static void Hit(string bullet, string target)
    {
        var path = target.Split('/');
        var from = Engine.Objects.Where(go => go.name == bullet).Select(go => go.GetComponent<Collider2D>()).LastOrDefault(c => c != null && c.enabled);
        var to = Engine.Objects.LastOrDefault(go => go.name == path[path.Length - 1] && (path.Length == 1 || go.transform.parent != null && go.transform.parent.name == path[0]))?.GetComponent<Collider2D>();
        if (from == null)
            Console.WriteLine("no active collider " + bullet);
        else if (to == null || !to.enabled)
            Console.WriteLine("no active collider " + target);
        else
        {
            Engine.Touch(from, to);
            Engine.Frame();
        }
    }
}
