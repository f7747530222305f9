// The start: plays the Unity host. Builds the scenes, loads the brand screen and runs the commands read from standard input.
using System;

public static class Program
{
    // An argument names a scene to open once the brand screen has started the game (e.g. DeepLinking).
    public static void Main(string[] args)
    {
        Play.Setup(null, args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            string output = Play.Execute(line);
            if (output.Length > 0)
                Console.WriteLine(output);
        }
    }
}
