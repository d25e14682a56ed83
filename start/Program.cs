using System;

// The host's part: boots the game on the stand-in engine. Until the engine stand-in and
// FGameRoot compile, it only reports that.
public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("start: the game does not build whole yet");
        return 0;
    }
}
