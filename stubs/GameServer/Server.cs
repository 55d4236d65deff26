// Stand-in for the game's servers, which cannot be had here: a small HTTP server answering the
// notice the game downloads (a file its operator writes, sent with a UTF-8 byte order mark).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public string address = "127.0.0.1";
        public int httpPort = 3355;
        public string noticeFile = "notice.json";

        TcpListener http;
        readonly List<Thread> threads = new List<Thread>();
        volatile bool running;

        /// <summary>Listens on the settings' address; a port of 0 takes a free one, read back after.</summary>
        public void Start()
        {
            running = true;
            http = new TcpListener(IPAddress.Parse(address), httpPort);
            http.Start();
            httpPort = ((IPEndPoint)http.LocalEndpoint).Port;
            Run(ServeHttp);
        }

        public void Stop()
        {
            running = false;
            if (http != null)
            {
                http.Stop();
            }
            foreach (Thread t in threads)
            {
                t.Join(2000);
            }
            threads.Clear();
        }

        void Run(ThreadStart work)
        {
            Thread t = new Thread(work);
            t.IsBackground = true;
            t.Start();
            threads.Add(t);
        }

        void ServeHttp()
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = http.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        Answer(client.GetStream());
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        void Answer(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine() ?? string.Empty;
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
            {
            }
            string[] parts = requestLine.Split(' ');
            string path = parts.Length > 1 ? parts[1] : "/";
            byte[] body = null;
            if (parts[0] == "GET" && path == "/notice" && File.Exists(noticeFile))
            {
                byte[] bom = new byte[] { 0xEF, 0xBB, 0xBF };
                byte[] text = File.ReadAllBytes(noticeFile);
                body = new byte[bom.Length + text.Length];
                bom.CopyTo(body, 0);
                text.CopyTo(body, bom.Length);
            }
            Console.WriteLine("http " + requestLine + (body == null ? " -> 404" : " -> 200"));
            string status = body == null ? "404 Not Found" : "200 OK";
            if (body == null)
            {
                body = Encoding.ASCII.GetBytes("not found");
            }
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
