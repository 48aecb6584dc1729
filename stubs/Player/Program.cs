// The start: stands in for the Unity player that loads the first scene and runs the frame loop.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class UnityPlayer
{
    // Usage: Player [--data DIR] [--frames N]. The data folder (the app's files folder, Application.persistentDataPath)
    // defaults to ~/.local/share/games-client; without --frames the player runs until stopped, 50 frames a second.
    // The game's servers are the GameServer stand-in, started here on a free loopback port that Configs points at.
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "games-client");
        int frames = -1;
        for (int i = 0; i + 1 < args.Length; i += 2)
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
        GameServer.Server server = GameServer.Server.Start(0);
        Configs.UsePort(server.Port);
        Console.WriteLine("GameServer: " + Configs.HttpServerUrl);
        LoadFirstScene(data);
        Stopwatch clock = Stopwatch.StartNew();
        for (int n = 1; frames < 0 || n <= frames; n++)
        {
            FrameLoop.Step(1, 0.02f);
            int wait = (int)(n * 20 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        return 0;
    }

    // Points Application's paths at the data folder (and the package, by default the built game.apk) and builds the
    // first scene: one GameObject holding GlobalGenerator, whose Awake starts the game.
    public static GameObject LoadFirstScene(string dataFolder, string package = null)
    {
        Application.SetDataFolder(dataFolder, package);
        GameObject go = new GameObject("GlobalGenerator");
        go.AddComponent<GlobalGenerator>();
        return go;
    }
}
