using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Plays the example as a player would, in a fresh copy of the game's data folder for each test.
public class Game
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid());
    protected StringWriter screen;

    public Game()
    {
        string data = Path.Combine(AppContext.BaseDirectory, "game");
        foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(folder, Path.GetRelativePath(data, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
    }

    //runs the game from the start with these commands; returns what it printed
    protected string Play(IEnumerable<string> commands)
    {
        TextWriter console = Console.Out;
        screen = new StringWriter();
        Console.SetOut(screen);
        try
        {
            Program.Run(folder, new Commands(commands.GetEnumerator()));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("exception", screen.ToString());
        return screen.ToString();
    }

    protected string Play(params string[] commands) => Play((IEnumerable<string>)commands);

    protected static string[] NewGame(string nim = "123456789", string name = "Budi", string password = "secret123", string character = "KnightButton") => new[]
    {
        "click NewGameButton", "type NimField " + nim, "type NameField " + name, "type PasswordField " + password,
        "type RepeatField " + password, "click CreateButton", "click " + character, "click ConfirmButton",
    };

    protected static string[] LoadGame(string nim = "123456789", string password = "secret123") => new[]
    {
        "click LoadGameButton", "type NimField2 " + nim, "type PasswordField2 " + password, "click LoadButton",
    };

    //the scene that loaded last
    protected static string LastScene(string screen) => screen.Split('\n').Last(l => l.StartsWith("== ")).Trim().Trim('=', ' ');

    protected static bool Clickable(string name) => GameObject.Find(name).GetComponent<Button>().interactable;

    protected static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static bool IsShown(string name)
    {
        for (GameObject o = GameObject.Find(name); o != null; o = o.transform.parent?.gameObject)
        {
            if (o.transform.localScale.x == 0)
                return false;
        }
        return GameObject.Find(name) != null;
    }

    //the save file's line for this NIM, split
    protected string[] Saved(string file, string nim = "123456789") =>
        File.ReadAllLines(Path.Combine(folder, file)).FirstOrDefault(l => l.StartsWith(nim + ","))?.Split(',');

    protected void Save(string file, string nim, string line)
    {
        string path = Path.Combine(folder, file);
        File.WriteAllLines(path, File.ReadAllLines(path).Select(l => l.StartsWith(nim + ",") ? line : l));
    }

    //the right answer to a question, from the game's content
    protected string RightAnswer(string question)
    {
        foreach (string file in Directory.GetFiles(Path.Combine(folder, "C:/loads/english"), "*.txt", SearchOption.AllDirectories))
        {
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i + 4 < lines.Length; i += 5)
            {
                if (lines[i] == question || lines[i] == question + GlobalSettings.AUDIO_KEYWORD)
                    return lines.Skip(i + 1).Take(4).First(a => a.EndsWith(GlobalSettings.ANSWER_KEYWORD))[..^GlobalSettings.ANSWER_KEYWORD.Length];
            }
        }
        throw new ArgumentException("no question " + question);
    }

    //the answer button (AButton to DButton) that shows this text
    protected static string ButtonFor(string answer) =>
        new[] { "AButton", "BButton", "CButton", "DButton" }.First(b => GameObject.Find(b).GetComponentInChildren<Text>().text == answer);

    protected static string WrongButton(string answer) =>
        new[] { "AButton", "BButton", "CButton", "DButton" }.First(b => GameObject.Find(b).GetComponentInChildren<Text>().text != answer);

    private class Commands : TextReader
    {
        private readonly IEnumerator<string> commands;

        public Commands(IEnumerator<string> commands)
        {
            this.commands = commands;
        }

        public override string ReadLine() => commands.MoveNext() ? commands.Current : null;
    }
}
