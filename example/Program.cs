// Starts the game as the player would and reads the player's commands from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed at start and again for any line that fits no command.
    /// </summary>
    const string Help = "commands: wait S | click NAME METHOD | key escape | show | quit";

    public static void Main()
    {
        MainScene.Build();
        // One 60th of a second is run before the first prompt, so the scene just woken has had a
        // frame.
        Host.Advance(1f / 60);
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces make no empty words, and a blank line is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            float seconds;
            if (words[0] == "quit")
            {
                return;
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Host.Advance(seconds);
            }
            else if (words[0] == "click" && words.Length == 3)
            {
                if (!MainScene.Click(words[1], words[2]))
                {
                    Console.WriteLine("no object " + words[1]);
                }
                // A frame follows a click even when the object was not found.
                Host.Advance(1f / 60);
            }
            else if (words[0] == "key" && words.Length == 2 && words[1] == "escape")
            {
                Host.PressKey(KeyCode.Escape);
                Host.Advance(1f / 60);
            }
            else if (words[0] == "show")
            {
                // Show prints the tree without running time.
                Console.Write(MainScene.Show());
            }
            else
            {
                Console.WriteLine(Help);
            }
        }
    }
}
