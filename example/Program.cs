// Starts the game at the logo scene and plays it from commands read on standard input, one a line.
using System;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("[host] commands: " + Host.Help);
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Execute(line)) break;
        }
    }
}
