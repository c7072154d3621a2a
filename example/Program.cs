using System;

/// <summary>
/// Starts the game and reads commands, one a line, from standard input (see README.md).
/// Options: --prefs FILE (where the saved state is kept), --seed N.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "prefs.json";
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
                prefs = args[i + 1];
            else if (args[i] == "--seed")
                seed = int.Parse(args[i + 1]);
            else
            {
                Console.Error.WriteLine("usage: Example [--prefs FILE] [--seed N]");
                return 2;
            }
        }

        Host host = new Host(prefs, seed);
        string line;
        while (!host.Ended && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string output = host.Run(line);
            if (output.Length > 0)
                Console.WriteLine(output);
        }
        if (!host.Ended)
            host.Run("quit");
        return 0;
    }
}
