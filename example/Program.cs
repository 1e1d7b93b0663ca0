// The start: does the engine's part (registers the scenes and prefabs, built from blank objects),
// loads Cover, then reads one command a line from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            SceneManager.LoadScene("Cover");
            Engine.Step();
            string line;
            while ((line = Console.ReadLine()) != null && Commands.Run(line, Console.Out)) { }
        }
    }
}
