// The start: stands in for the Unity player that loads the first scene and runs the frame loop.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("Player: nothing to start yet");
        return 0;
    }
}
