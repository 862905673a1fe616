// The example host: does Unity's part for the game's scripts. It starts in the Menu scene of the build
// list (Scenes.cs), then reads one command a line from standard input and steps frames of 1/60 s.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set only by Application.quitting; Main's loop and the wait loop both check it, so no frames
    /// are stepped after a quit.
    /// </summary>
    static bool quit;

    static void Main()
    {
        Application.quitting += () => quit = true;
        Engine.Open(Scenes.buildList, "Menu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    // wait S, aim X Y, press, release, click NAME, show.
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            // Frames are S times 60, rounded: "wait 0.25" steps 15 and "wait 0.02" rounds 1.2 to
            // 1; a word that is not a number throws.
            for (int frame = 0; frame < Math.Round(Number(words[1]) * 60) && !quit; frame++)
            {
                Engine.Frame(1 / 60f);
            }
        }
        else if (words.Length == 3 && words[0] == "aim")
        {
            // World units become the screen point the scripts read, through the scene's enabled
            // camera.
            Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0));
        }
        else if (line == "press" || line == "release")
        {
            // GetKeyDown sees a new press only in the next frame stepped.
            Input.mouseHeld = line == "press";
        }
        else if (words.Length == 2 && words[0] == "click")
        {
            GameObject found = GameObject.Find(words[1]);
            // Find skips inactive objects, and the bool test also treats a destroyed one as
            // absent.
            Button button = found ? found.GetComponent<Button>() : null;
            if (button == null)
            {
                Console.WriteLine("No button " + words[1] + " in this scene");
                return;
            }
            // This frame lets a scene load queued by the handler finish before the next command.
            button.Click();
            Engine.Frame(1 / 60f);
        }
        else if (line == "show")
        {
            Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject shown in SceneManager.GetActiveScene().GetRootGameObjects().Where(gameObject => gameObject.activeSelf))
            {
                // Describe lists public fields only, so properties such as Button.onClick do not
                // show.
                Console.WriteLine("  " + shown.name + " " + shown.transform.position + string.Concat(shown.GetComponents<Component>().Select(Describe)));
            }
        }
        else
        {
            Console.WriteLine("Unknown command: " + line);
        }
    }

    static float Number(string word)
    {
        // Invariant culture parses "0.25" alike under every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Describe(Component component)
    {
        FieldInfo[] fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        return " " + component.GetType().Name + "(" + string.Join(", ", fields.Select(field => field.Name + "=" + field.GetValue(component))) + ")";
    }
}
