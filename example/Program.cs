// The start: does Unity's part for the menu (the scenes in Scenes.cs), runs the frames, and takes
// taps typed on standard input: "NAME METHOD [ARG]", "wait S" and "screen". The screen printed is
// the renderer's stand-in: each active object's path with what it shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The screen lines last printed, the base Show diffs against; the screen command replaces it
    /// with the full screen, so the next diff starts from there.
    /// </summary>
    static string[] shown = new string[0];

    /// <summary>The first argument, if given, is the folder the game keeps its data in.</summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            Application.persistentDataPath = args[0];
        Scenes.worldClockURL = WorldClockService.Start(() => DateTime.UtcNow);
        Scenes.Register();
        // LoadScene only marks the scene as pending. Run(3) then steps 3 / (1/60) = 180 frames,
        // and the Splash scene is built at the end of the first of them.
        SceneManager.LoadScene("Splash");
        Engine.Run(3);
        Show();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Invoke wraps what the called method throws in a TargetInvocationException, so
                // the inner exception carries the useful message. A bad wait number or a missing
                // wait argument also ends up here.
                Console.WriteLine("Failed: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Command(string[] words)
    {
        if (words.Length == 0)
            return;
        if (words[0] == "screen")
        {
            shown = Screen();
            Console.WriteLine(string.Join(Environment.NewLine, shown));
            return;
        }
        if (words[0] == "wait")
        {
            // "wait 0.5" runs Math.Round(0.5 * 60) = 30 frames. The invariant culture makes the
            // decimal separator a point whatever the host's locale.
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            Show();
            return;
        }
        // Names need not be unique: the object made first wins.
        GameObject target = Engine.objects.FirstOrDefault(o => o.name == words[0]);
        if (target == null || words.Length < 2)
        {
            Console.WriteLine("No object named " + words[0] + ", or no method given");
            return;
        }
        // The GameObject itself is tried before its components, so SetActive and other GameObject
        // methods are reached through the object's name.
        foreach (object receiver in target.GetComponents<Component>().Prepend<object>(target))
        {
            // A method matches by name and argument count only. Of several overloads with that
            // count, the first one reflection lists is taken.
            MethodInfo method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == words.Length - 2);
            if (method == null)
                continue;
            object[] arguments;
            try
            {
                // Each word is converted to its parameter's type, so "Panel SetActive false"
                // passes the bool false. A word that does not convert means nothing is called.
                arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            }
            catch (Exception)
            {
                Console.WriteLine("Wrong argument for " + words[1]);
                return;
            }
            method.Invoke(receiver, arguments);
            // One more second (60 frames) lets callbacks queued for later frames and short
            // coroutines finish before the diff is printed.
            Engine.Run(1);
            Show();
            return;
        }
        Console.WriteLine("No method " + words[1] + " on " + words[0]);
    }

    /// <summary>Prints the lines of the screen that changed since it was last printed.</summary>
    static void Show()
    {
        string[] now = Screen();
        // Except works on sets, so repeated identical lines count once. A changed line shows as
        // its old form removed and its new form added.
        foreach (string line in shown.Except(now))
            Console.WriteLine("- " + line);
        foreach (string line in now.Except(shown))
            Console.WriteLine("+ " + line);
        shown = now;
    }

    static string[] Screen() =>
        Engine.roots.SelectMany(r => Lines(r.transform, r.name)).Prepend("Scene " + Engine.sceneName).ToArray();

    static IEnumerable<string> Lines(Transform t, string path)
    {
        // An inactive object hides its whole subtree, as activeInHierarchy does, even when its
        // children are active themselves.
        if (!t.gameObject.activeSelf)
            yield break;
        string line = path;
        Text text = t.GetComponent<Text>();
        RawImage image = t.GetComponent<RawImage>();
        Button button = t.GetComponent<Button>();
        ConstantForce2D force = t.GetComponent<ConstantForce2D>();
        if (text != null)
            line += " \"" + text.text + "\"";
        if (image != null)
            line += " [" + image.texture?.name + "]";
        if (button != null && !button.interactable)
            line += " not interactable";
        if (force != null)
            line += $" force ({force.force.x}, {force.force.y}) relative ({force.relativeForce.x}, {force.relativeForce.y})";
        yield return line;
        for (int i = 0; i < t.childCount; i++)
            foreach (string child in Lines(t.GetChild(i), path + "/" + t.GetChild(i).name))
                yield return child;
    }
}
