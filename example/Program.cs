// The start: does the host's part that Unity and the Android app do on a phone. It loads scene
// "loading", then reads typed lines from standard input to its end.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>Prints each call the game makes to the Android side.</summary>
    public static void PrintCall(string method, object[] args) => Console.WriteLine($"[android] {method}({string.Join(",", args)})");

    /// <summary>A 1080 x 1920 screen, the given Android side (none: calls throw, as off Android),
    /// then scene "loading" and its first frame.</summary>
    public static void Start(Action<string, object[]> android)
    {
        Screen.width = 1080;
        Screen.height = 1920;
        AndroidJavaObject.handler = android;
        Scenes.Register();
        SceneManager.LoadScene("loading");
        Engine.Frame();
    }

    /// <summary>`wait SECONDS`, `show`, `screen WIDTH HEIGHT`, or `NAME METHOD [ARGUMENT]`: a
    /// SendMessage to the active object NAME with the rest of the line as its argument. A line
    /// other than wait and show takes one frame.</summary>
    public static void Run(string line)
    {
        string[] parts = line.Trim().Split(' ', 3);
        switch (parts[0])
        {
            case "":
                return;
            case "wait":
                Engine.Advance(float.Parse(parts[1], CultureInfo.InvariantCulture));
                return;
            case "show":
                Console.Write(Engine.Show());
                return;
            case "screen":
                Screen.width = int.Parse(parts[1]);
                Screen.height = int.Parse(parts[2]);
                break;
            default:
                GameObject target = GameObject.Find(parts[0]);
                if (target == null || parts.Length < 2) Console.WriteLine("no active object or method: " + line);
                else target.SendMessage(parts[1], parts.Length > 2 ? parts[2] : null);
                break;
        }
        Engine.Frame();
    }
}

public static class Program
{
    public static void Main()
    {
        Host.Start(Host.PrintCall);
        string line;
        while ((line = Console.ReadLine()) != null) Host.Run(line);
    }
}
