using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//The start: plays Unity's part. It builds each scene that the scripts load (Scenes), runs the frames, takes the
//player's commands, one a line, and shows the screen as text.
public static class Program
{
    public static void Main()
    {
        // The data folder is "game" beside the executable, and commands come from the console.
        Run(Path.Combine(AppContext.BaseDirectory, "game"), Console.In);
    }

    //plays the game from the data folder, with the commands that the input holds, until the game quits or the input ends
    public static void Run(string gameFolder, TextReader input)
    {
        // Relative file paths that the scripts open now resolve inside the game folder.
        Directory.SetCurrentDirectory(gameFolder);
        Engine.SceneBuilder = Scenes.Build;
        // Clearing the flag lets Run start again after an earlier run was quit.
        Engine.QuitRequested = false;
        SceneManager.LoadScene(GlobalSettings.MAIN_MENU_SCENE);
        // LoadScene only records the request; this first frame builds the menu and runs its Starts
        // before any command is read.
        Engine.Frame(0);

        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            // For example, "type Name Ann Lee" gives words "type" and "Name Ann Lee"; only the
            // first space splits, so names and texts keep their inner spaces.
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    click(rest);
                    break;
                case "type":
                    string[] field = rest.Split(' ', 2);
                    type(field[0], field.Length > 1 ? field[1] : "");
                    break;
                case "wait":
                    if (float.TryParse(rest, out float seconds))
                        wait(seconds);
                    else
                        Console.WriteLine("wait how many seconds?");
                    break;
                case "look":
                    look();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line + " (click NAME, type NAME TEXT, wait SECONDS, look)");
                    break;
            }
            // A zero-length frame after every command runs Update, pending Starts and any
            // requested scene load, but timed coroutine waits do not advance.
            Engine.Frame(0);
        }
    }

    private static void click(string name)
    {
        // FirstOrDefault stops the lazy walk at the first shown Button with that name, so with
        // duplicate names the earliest in depth-first order wins.
        Button button = shownObjects().Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name);
        if (button == null)
            Console.WriteLine("no button " + name + " on the screen");
        else if (!button.interactable)
            Console.WriteLine(name + " can't be clicked");
        else
            button.onClick.Invoke();
    }

    private static void type(string name, string text)
    {
        // The text is assigned directly, like a finished edit, with no per-keystroke steps.
        InputField field = shownObjects().Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null && f.name == name);
        if (field == null)
            Console.WriteLine("no input field " + name + " on the screen");
        else
            field.text = text;
    }

    private static void wait(float seconds)
    {
        // The time is cut into frames of at most 0.125 s: "wait 0.3" runs frames of 0.125, 0.125
        // and 0.05. Zero or a negative number runs none, and a quit stops the loop early.
        for (float left = seconds; left > 0 && !Engine.QuitRequested; left -= 0.125f)
        {
            Engine.Frame(Math.Min(0.125f, left));
        }
    }

    //a line for each shown object that shows something
    private static void look()
    {
        foreach (GameObject shown in shownObjects())
        {
            string parts = string.Join(", ", new[]
            {
                shown.GetComponent<Text>() is Text text ? "\"" + text.text.Replace("\n", "\\n") + "\"" : null,
                shown.GetComponent<InputField>() is InputField field ? "[" + field.text + "]" : null,
                shown.GetComponent<Image>() is Image image && image.sprite != null ? "picture " + image.sprite.name + colour(image.color) : null,
                shown.GetComponent<RawImage>() is RawImage raw && raw.texture != null ? "picture " + raw.texture.width + "x" + raw.texture.height : null,
                shown.GetComponent<Button>() is Button button ? "button" + (button.interactable ? "" : " (can't be clicked)") : null,
                shown.GetComponent<Slider>() is Slider slider ? "bar " + slider.value + "/" + slider.maxValue : null,
                shown.GetComponent<Animator>() is Animator animator && animator.runtimeAnimatorController != null ? "animation " + animator.runtimeAnimatorController.name : null,
            }.Where(p => p != null));
            // An object with none of these components, or with only an empty picture, prints
            // nothing.
            if (parts != "")
                Console.WriteLine(shown.name + ": " + parts);
        }
    }

    /// <summary>
    /// Opaque white is the default tint, so only other colours are printed.
    /// </summary>
    private static string colour(Color color) => color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1 ? "" : " " + color;

    //active, and not shrunk to scale 0, with all their parents
    private static IEnumerable<GameObject> shownObjects()
    {
        // The Stack constructor pushes in order and pops the last item first, so the reversal
        // makes the first root pop first; children are reversed for the same reason.
        var stack = new Stack<GameObject>(Enumerable.Reverse(Engine.Roots));
        while (stack.Count > 0)
        {
            GameObject gameObject = stack.Pop();
            // Only the x scale is tested, and a hidden object's whole subtree is skipped because
            // its children are never pushed.
            if (!gameObject.activeSelf || gameObject.transform.localScale.x == 0)
                continue;
            yield return gameObject;
            foreach (Transform child in gameObject.transform.Cast<Transform>().Reverse())
            {
                stack.Push(child.gameObject);
            }
        }
    }
}
