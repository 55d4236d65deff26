// Stand-in for the game's servers, which cannot be had here: a small HTTP server answering the
// notice the game downloads (a file its operator writes, sent with a UTF-8 byte order mark) and
// the host file pointing at the game socket, and the game socket itself: length-framed JSON
// messages ["name", "body"], each watched request answered with its reply. Replies are written in
// pieces of at most chunkSize bytes, so that a longer one arrives split, as a real server's would.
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
        public int socketPort = 3356;
        public int chunkSize = 512;
        /// <summary>The operator can make the socket hang: requests are read and nothing is answered.</summary>
        public bool silent;
        public const string hostFilePath = "/cn_Host/m_host.txt";

        TcpListener http;
        TcpListener game;
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly List<string> reports = new List<string>();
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
            game = new TcpListener(IPAddress.Parse(address), socketPort);
            game.Start();
            socketPort = ((IPEndPoint)game.LocalEndpoint).Port;
            Run(ServeGame);
        }

        public void Stop()
        {
            running = false;
            if (http != null)
            {
                http.Stop();
            }
            if (game != null)
            {
                game.Stop();
            }
            lock (clients)
            {
                foreach (TcpClient c in clients)
                {
                    c.Close();
                }
                clients.Clear();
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

        /// <summary>The next client, or null once the listener is stopped.</summary>
        static TcpClient Accept(TcpListener listener)
        {
            try
            {
                return listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                return null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
        }

        void ServeHttp()
        {
            TcpClient client;
            while (running && (client = Accept(http)) != null)
            {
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
            if (parts[0] == "GET" && path == hostFilePath)
            {
                // A type line, then the test and the basic login server, each "address port".
                string line1 = address + " " + socketPort;
                body = Encoding.ASCII.GetBytes("test\r\n" + line1 + "\r\n" + line1);
            }
            else if (parts[0] == "GET" && path == "/notice" && File.Exists(noticeFile))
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

        void ServeGame()
        {
            TcpClient client;
            while (running && (client = Accept(game)) != null)
            {
                lock (clients)
                {
                    clients.Add(client);
                }
                Console.WriteLine("socket: a client connected");
                TcpClient c = client;
                Run(delegate { Talk(c); });
            }
        }

        /// <summary>Reads framed requests (4-byte little-endian length of the whole packet, a type
        /// byte, UTF-8 JSON) and answers the watched ones.</summary>
        void Talk(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[4];
                while (running && ReadFull(stream, head, 4))
                {
                    int length = BitConverter.ToInt32(head, 0);
                    byte[] rest = new byte[length - 4];
                    if (length < 5 || !ReadFull(stream, rest, rest.Length))
                    {
                        break;
                    }
                    string json = Encoding.UTF8.GetString(rest, 1, rest.Length - 1);
                    string name = NameOf(json);
                    Console.WriteLine("socket <- " + json);
                    string reply = Answer(name, json);
                    if (reply != null && !silent)
                    {
                        Send(stream, reply);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            client.Close();
        }

        static bool ReadFull(NetworkStream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        static string NameOf(string json)
        {
            int start = json.IndexOf('"');
            int end = start < 0 ? -1 : json.IndexOf('"', start + 1);
            return end < 0 ? string.Empty : json.Substring(start + 1, end - start - 1);
        }

        /// <summary>The reply to a request, or null when the request wants none.</summary>
        string Answer(string name, string json)
        {
            switch (name)
            {
                case "heart_beat":
                    return Message("heart_beat_rsp", "{\"time\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}");
                case "get_user_ranklist":
                case "get_user_ranklist_last":
                    return Message(name + "_rsp", RankList());
                case "get_current_progress":
                    lock (reports)
                    {
                        return Message("project_rsp", "{\"reports\":" + reports.Count + "}");
                    }
                case "report_user_data":
                    lock (reports)
                    {
                        reports.Add(json);
                    }
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>The reports received so far, newest first, as a JSON list.</summary>
        string RankList()
        {
            lock (reports)
            {
                StringBuilder sb = new StringBuilder("[");
                for (int i = reports.Count - 1; i >= 0; i--)
                {
                    sb.Append("{\"rank\":").Append(reports.Count - i).Append(",\"report\":").Append(Quote(reports[i])).Append('}');
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                }
                return sb.Append(']').ToString();
            }
        }

        static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        static string Message(string name, string body)
        {
            return "[" + Quote(name) + "," + Quote(body) + "]";
        }

        /// <summary>The operator writes raw bytes to every connected client, exactly as given.</summary>
        public void Push(byte[] bytes)
        {
            lock (clients)
            {
                foreach (TcpClient c in clients)
                {
                    if (c.Connected)
                    {
                        c.GetStream().Write(bytes, 0, bytes.Length);
                        c.GetStream().Flush();
                    }
                }
            }
        }

        void Send(NetworkStream stream, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            byte[] packet = new byte[body.Length + 5];
            BitConverter.GetBytes(packet.Length).CopyTo(packet, 0);
            packet[4] = 2;
            body.CopyTo(packet, 5);
            for (int sent = 0; sent < packet.Length; sent += chunkSize)
            {
                stream.Write(packet, sent, Math.Min(chunkSize, packet.Length - sent));
                stream.Flush();
                if (sent + chunkSize < packet.Length)
                {
                    Thread.Sleep(30);
                }
            }
            Console.WriteLine("socket -> " + json.Length + " chars in " + ((packet.Length + chunkSize - 1) / chunkSize) + " piece(s)");
        }
    }
}
