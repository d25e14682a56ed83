using System;
using System.Collections.Generic;
using UnityEngine;

// The host's part: boots the game on the engine stand-in as the first scene would, by touching
// FGameRoot.Instance, then runs the player loop for a bounded number of frames or until
// Application.Quit. Usage: dotnet run --project start [-- --frames N]
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 300;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
        }

        FGameRoot root = FGameRoot.Instance;
        List<string> names = new List<string>();
        foreach (MonoBehaviour mb in root.GetComponents<MonoBehaviour>())
        {
            names.Add(mb.GetType().Name);
        }
        Console.WriteLine("start: " + root.name + " created with " + names.Count + " components: " + string.Join(", ", names));
        int ran = PlayerLoop.RunFrames(frames);
        Console.WriteLine("start: ran " + ran + " frames, " + Time.time.ToString("0.00") + " s of game time"
            + (ran < frames ? " (Application.Quit)" : string.Empty));
        Console.WriteLine("start: the game's own log (ciphered as the game writes it) is in " + FGlobalConfig.LogDir());
        return 0;
    }
}
