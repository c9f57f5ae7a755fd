// The start: loads the scene, prints what the screen shows, then reads one command a line (a click on the
// scene's control named, or "wait S") and prints the screen after each, until the input ends or the app quits.
using System;
using UnityEngine;

namespace Example
{
    static class Program
    {
        static void Main()
        {
            var scene = new Scene();
            Console.WriteLine(scene.Screen());
            string line;
            while (!Player.QuitRequested && (line = Console.ReadLine()) != null) Console.WriteLine(scene.Run(line));
        }
    }
}
