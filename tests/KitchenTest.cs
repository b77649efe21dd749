// Plays the kitchen that example/ builds, with the commands the program reads.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class KitchenTest
{
    protected const string Use = "tap W; tap Mouse0";

    protected KitchenTest() => Program.Start();

    /// <summary>Runs commands separated by ';' and returns what the game printed.</summary>
    protected static string Play(string commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var line in commands.Split(';')) Program.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Walks the chef to x, then faces up and acts, as a player under a station does.</summary>
    protected static string UseAt(float x)
    {
        float dx = x - Chef.transform.position.x;
        var key = dx > 0 ? "D" : "A";
        return Play(string.Format(CultureInfo.InvariantCulture, "press {0}; wait {1}; release {0}; {2}", key, Math.Abs(dx) / 5f, Use));
    }

    protected static GameObject Find(string path) => Kitchen.Find(path);
    protected static GameObject Chef => GameObject.FindGameObjectWithTag("Player");
    protected static Transform Held => Find("Chef/Hand/HoldPoint").transform.GetChild(0);
}
