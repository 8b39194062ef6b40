/*
 * Builds the scene and runs one frame, then reads commands from standard input until input ends, a
 * quit command arrives or the engine requests a quit. Each line is split into a command word and
 * the rest as its argument, which goes to the matching Host method.
 */
using System;
using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in and carries out one command a line from standard input,
/// printing a line holding only "&gt;" after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        Engine.RunFrame(Host.Frame);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps spaces inside the argument, so "click Some
            // Name" passes "Some Name".
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string argument = words.Length > 1 ? words[1].Trim() : null;
            switch (words[0])
            {
                case "wait": Host.Wait(float.Parse(argument ?? "0", System.Globalization.CultureInfo.InvariantCulture)); break;
                case "click": Host.Click(argument); break;
                case "down": Host.Down(argument); break;
                case "move": Host.Move(argument); break;
                case "up": Host.Up(); break;
                case "swipe":
                    string[] swipe = (argument ?? "").Split(' ');
                    // The first word names the object and the last the direction, so "swipe
                    // gameModes left" gives gameModes and left; a single word serves as both.
                    Host.Swipe(swipe[0], swipe[swipe.Length - 1]);
                    break;
                case "key": Host.Key(argument); break;
                case "dialog": Host.Dialog(argument); break;
                case "show": Console.Write(Host.Show(argument)); break;
                case "quit": return;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
            // Printed after every command, unknown ones included, but not after quit, which
            // returns first.
            Console.WriteLine(">");
        }
    }
}
