/*
 * Reads option and value pairs from the command line into a Settings object and opens a Session
 * with them. It prints the session's first changes, then runs a read-execute-print loop over
 * standard input until the session reports Ended or input closes. The using block disposes the
 * session on either exit.
 */
using System;
using System.Text;

/// <summary>
/// The program's start: builds the scene, then reads one command a line from standard input.
///   Host.exe [--prefs FILE] [--version X.Y.Z] [--server http://127.0.0.1:3355] [--ads ready|none]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Both streams use UTF-8 without a byte order mark, so the Chinese labels of the scene
        // print and read unchanged.
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        Settings settings = new Settings();
        // Options are read in pairs, so a last option with no value after it is never read.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs": settings.prefsFile = args[i + 1]; break;
                case "--version": settings.version = args[i + 1]; break;
                case "--server": settings.server = args[i + 1]; break;
                // Any value but "none" turns ads on, so "--ads ready" and "--ads yes" act alike.
                case "--ads": settings.adsReady = args[i + 1] != "none"; break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    // Exits with code 2 before any session or scene exists.
                    return 2;
            }
        }
        using (Session session = new Session(settings))
        {
            Print(session.Changes());
            while (!session.Ended)
            {
                Console.Write("> ");
                string line = Console.ReadLine();
                // ReadLine gives null at end of input, which ends the loop even if the session has
                // not ended.
                if (line == null)
                {
                    break;
                }
                Print(session.Execute(line));
            }
        }
        return 0;
    }

    static void Print(System.Collections.Generic.List<string> lines)
    {
        foreach (string line in lines)
        {
            Console.WriteLine(line);
        }
    }
}
