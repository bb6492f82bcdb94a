// The start: scene 0, then one command a line from standard input until it ends or the game quits.
// `--reset-pref` ticks HomeController's ResetPref, as in the inspector.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        var host = new Host { resetPref = args.Contains("--reset-pref") };
        host.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                host.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Bad command: " + line + " (" + e.Message + ")");
            }
        }
    }
}
