/*
 * Runs the game as a console program: sets up logging and the scenes, then executes each typed
 * line as a command, printing its result or error, until input ends or the game quits.
 */
using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start of the game: plays the Unity player's part (scenes, frames, a player's typed input).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Log output goes to standard error only when GAME_LOG is exactly "1"; any other
            // value, or none, discards it.
            Debug.Output = Environment.GetEnvironmentVariable("GAME_LOG") == "1" ? Console.Error : System.IO.TextWriter.Null;
            Scenes.Start(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs");
            Console.WriteLine("Commands: click NAME, swipe left|right, tap [X Y], key KEYCODE, toggle NAME on|off, slider NAME VALUE, wait SECONDS, scene NAME, show, quit");
            string line;
            while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                try { Console.WriteLine(Commands.Run(line)); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
        }
    }
}
