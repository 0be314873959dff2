// The start: Unity's part for the game's scenes. Usage: dotnet run --project play -- <scene>
using System;

namespace Play
{
    static class Program
    {
        static int Main(string[] args)
        {
            var scene = args.Length > 0 ? args[0] : "intro";
            if (!Scenes.Open(scene))
            {
                Console.WriteLine($"unknown scene '{scene}'; scenes: {string.Join(", ", Scenes.ShortNames)}");
                return 2;
            }
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Commands.Run(line, Console.Out)) break;
            return 0;
        }
    }
}
