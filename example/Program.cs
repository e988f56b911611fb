// Starts the game as the Unity player would: the ENTRY scene, or the scene the first argument
// names, then one command a line from standard input until the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Setup();
        Engine.LoadScene(args.Length > 0 ? args[0] : Scene.ENTRY.ToString());
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Host.Command(line);
        }
        Host.Server.Stop();
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }
}
