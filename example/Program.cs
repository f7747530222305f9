// The start: plays the Unity host. Builds the scenes, loads the brand screen and runs the commands read from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Play.Setup();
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
