// The start: builds the scene, lets Unity's start-up run, then reads the player's commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scene.Build();
        Engine.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line)) { break; }
        }
        return 0;
    }
}
