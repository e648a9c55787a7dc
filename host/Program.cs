using System;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. Loads the Menu scene and reads one typed command a line until
/// the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.companyName = "LANRIDOR";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--company")
                Application.companyName = args[i + 1];
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
