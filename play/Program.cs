using System;
using UnityEngine;

// Starts the game as the player would: scene 0, then typed commands (one a line) from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Path ??= "playerprefs.txt";
        Scenes.Register();
        Host.LoadScene(0);
        Commands.Run(Console.In, Console.Out);
    }
}
