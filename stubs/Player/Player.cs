// Stand-in for Unity's player (the host): registers the scenes, loads the start scene, runs the frame loop in real time and feeds input from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const float FRAME_SEC = 0.02f;

    public static void RegisterScenes()
    {
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Scenes"), "*.view"))
        {
            string text = File.ReadAllText(file);
            SceneManager.RegisterScene(Path.GetFileNameWithoutExtension(file), () => ViewLoader.BuildScene(text));
        }
    }

    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        RegisterScenes();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "S0");
        string line;
        while ((line = Console.ReadLine()) != null && !EngineLoop.QuitRequested)
        {
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            try
            {
                Run(parts);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + line + ": " + e.Message);
            }
        }
        EngineLoop.Quit();
    }

    private static void Run(string[] parts)
    {
        switch (parts[0])
        {
            case "wait":
                EngineLoop.RunRealtime(float.Parse(parts[1], CultureInfo.InvariantCulture), FRAME_SEC);
                break;
            case "key":
                Input.SimulateKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
                EngineLoop.RunRealtime(FRAME_SEC, FRAME_SEC);
                break;
            case "send":
                Find(parts[1]).SendMessage(parts[2]);
                break;
            case "button":
                // Clicks a button by invoking its onClick event directly, whereas in a Unity
                // player a click reaches the button through pointer events handled by an
                // EventSystem.
                Find(parts[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "text":
                Console.WriteLine(parts[1] + ": " + Find(parts[1]).GetComponent<Text>().text);
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    private static GameObject Find(string path)
    {
        return GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);
    }
}
