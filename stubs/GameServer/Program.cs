// Stand-in for the game's servers: started alone, it serves on 127.0.0.1 until stopped.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            Server s = Server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine("GameServer listening on " + s.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
