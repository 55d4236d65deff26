// Starts the game-server stand-in; it runs until the process is stopped.
//   GameServer.exe [--address 127.0.0.1] [--http-port 3355] [--notice notice.json]
//                  [--socket-port 3356] [--chunk 512]
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            Server server = new Server();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--address": server.address = args[i + 1]; break;
                    case "--http-port": server.httpPort = int.Parse(args[i + 1]); break;
                    case "--notice": server.noticeFile = args[i + 1]; break;
                    case "--socket-port": server.socketPort = int.Parse(args[i + 1]); break;
                    case "--chunk": server.chunkSize = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return;
                }
            }
            server.Start();
            Console.WriteLine("game-server stand-in on " + server.address + ": http " + server.httpPort + ", socket " + server.socketPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
