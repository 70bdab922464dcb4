// The start: registers the scenes, loads the first one and runs typed commands from standard input.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        static void Main(string[] args)
        {
            Scenes.RegisterAll();
            Host.LoadScene(args.Length > 0 ? args[0] : "Loader");
            string line;
            while (!Host.quitRequested && (line = Console.ReadLine()) != null)
            {
                Commands.Execute(line, Console.Out);
            }
        }
    }
}
