// Stand-in for the game's servers: started alone, it serves until stopped.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
    }
}
