using System;
using UnityEngine;

/// <summary>
/// The host: registers the game's scenes, loads the first one (or the one named) and runs the frame loop.
/// Usage: dotnet run --project play -- [frames] [scene]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        if (args.Length > 1)
        {
            Scenes.Start(args[1]);
        }
        else
        {
            Scenes.Start();
        }
        StandIn.RunFrames(frames);
        Console.WriteLine("Host: " + Scenes.Status());
        Console.WriteLine("Host: ran " + frames + " frames, game time " + Time.time.ToString("f2") + " s");
        return 0;
    }
}
