using System;
using UnityEngine;

/// <summary>
/// The start: registers the three scenes, loads scene 0 and reads commands, one a line, from standard
/// input until its end or until the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Commands.Run(line);
            }
            catch (Exception e)
            {
                // The engine logs a script's exception and goes on.
                Console.WriteLine(e);
            }
        }
    }
}
