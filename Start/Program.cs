// The start: does the engine host's part (PLAN.md "The start and the scenes") and no more: it registers the scenes
// by the names the code loads, loads the first one, and runs the frame loop with the console player.
// No scene's root classes are in the build yet (README: "not yet in the build"), so none is registered for now.
using System;
using UnityEngine;

internal static class Program
{
    private static void Main(string[] args)
    {
        ConsolePlayer.Run(Console.In);
    }
}
