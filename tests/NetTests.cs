/*
 * Drives NetManager's socket path through a Play session. Until steps the simulated clock in 0.1 s
 * frames while real time passes and gathers the printed lines, and Connected uses it to run
 * InitNet and wait for ifIsInit. The networking tests connect first and then wait for the "server:
 * …" lines that reply listeners print. The rule tests push hand-built length-prefixed packets from
 * play.server, and they also check the JsonTools message format on its own.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine;
using Xunit;

public class NetJobTests
{
    /// <summary>
    /// Looked up through Play.Get on every access rather than kept, so after a Restart it yields
    /// the new session's NetManager.
    /// </summary>
    static NetManager Net
    {
        get { return Play.Get<NetManager>(); }
    }

    /// <summary>Runs frames until the condition holds, for up to the given simulated seconds (real time passes too), keeping what they print.</summary>
    static bool Until(Play play, List<string> output, Func<bool> condition, float seconds = 10f)
    {
        // Each pass is one 0.1 s frame plus 40 ms of real time for loopback replies, so the
        // default 10 s gives about 100 passes. The condition is checked after each frame, and
        // running out returns false for the caller to assert.
        for (float t = 0; t < seconds; t += 0.1f)
        {
            output.AddRange(play.Do("wait 0.1"));
            if (condition())
            {
                return true;
            }
            Thread.Sleep(40);
        }
        return false;
    }

    static bool Until(Play play, Func<bool> condition)
    {
        return Until(play, new List<string>(), condition);
    }

    /// <summary>
    /// Fails the test unless ifIsInit turns true within Until's budget, then lets 200 ms of real
    /// time pass before the caller sends.
    /// </summary>
    static List<string> Connected(Play play)
    {
        List<string> output = play.Do("NetManager.InitNet");
        Assert.True(Until(play, delegate { return Net.ifIsInit(); }));
        Thread.Sleep(200);
        return output;
    }

    [Fact]
    public void InitNetFindsTheServerThroughTheHostFileAndConnects()
    {
        using (Play play = new Play())
        {
            Assert.False(Net.ifIsInit());
            Connected(play);
            List<string> output = new List<string>();
            play.Do("NetManager.SocketSend heart_beat {}");
            Assert.True(Until(play, output, delegate { return output.Exists(l => l.StartsWith("server: heart_beat_rsp {\"time\":")); }));
        }
    }

    [Fact]
    public void MessagesReachTheServerAndSplitRepliesReachTheListeners()
    {
        using (Play play = new Play())
        {
            // Set before connecting, so every reply in this test goes out under a chunkSize of 7,
            // yet the listeners must still print each message whole.
            play.server.chunkSize = 7;
            Connected(play);
            play.Do("NetManager.SendBeatToServer", "NetManager.SocketSend report_user_data 小明");
            List<string> output = new List<string>();
            play.Do("NetManager.SocketSend get_user_ranklist {}");
            Assert.True(Until(play, output, delegate { return output.Exists(l => l.StartsWith("server: get_user_ranklist_rsp")); }));
            string list = output.Find(l => l.StartsWith("server: get_user_ranklist_rsp"));
            Assert.Contains("{\"rank\":1,\"report\":\"[\\\"report_user_data\\\",\\\"\\\\u5C0F\\\\u660E\\\"]\"}", list);
            Assert.Contains("{\"rank\":2,\"report\":\"[\\\"report_user_data\\\",\\\"\\\"]\"}", list);

            JsonData body = new JsonData();
            body["year"] = 20;
            Net.SocketSend("get_current_progress", body);
            output.Clear();
            Assert.True(Until(play, output, delegate { return output.Contains("server: project_rsp {\"reports\":2}"); }));

            // Each call is expected to remove the listener it names, so the two sends after it
            // must print no "server:" line in a fixed 1 s window, since an absence cannot be
            // waited for.
            play.Do("NetManager.UnRegisterFromServer ReplyPrinter.project_rsp project_rsp", "NetManager.DeleteFromServer ReplyPrinter.heart_beat_rsp heart_beat_rsp");
            play.Do("NetManager.SocketSend get_current_progress {}", "NetManager.SocketSend heart_beat {}");
            output.Clear();
            for (int i = 0; i < 10; i++)
            {
                output.AddRange(play.Do("wait 0.1"));
                Thread.Sleep(20);
            }
            Assert.DoesNotContain(output, l => l.StartsWith("server:"));
        }
    }

    [Fact]
    public void AWatchedRequestWithNoReplyReconnectsAndAServerBackIsReachedAgain()
    {
        using (Play play = new Play())
        {
            Connected(play);
            // With the server silent the heart_beat goes unanswered, and the connection still
            // counts as initialised at 2.9 s. After 0.2 s more the server speaks again, and
            // ifIsInit must be true within the wait.
            play.server.silent = true;
            play.Do("NetManager.SocketSend heart_beat {}", "wait 2.9");
            Assert.True(Net.ifIsInit());
            play.Do("wait 0.2");
            play.server.silent = false;
            Assert.True(Until(play, delegate { return Net.ifIsInit(); }));

            // The ports are read before Stop and written back before Start, so the restarted
            // server listens where the game already points.
            int port = play.server.socketPort;
            int http = play.server.httpPort;
            play.server.Stop();
            play.server.socketPort = port;
            play.server.httpPort = http;
            play.server.Start();
            // The old connection is gone: the watched request goes unanswered and the game connects anew.
            play.Do("NetManager.SocketSend heart_beat {}", "wait 3.2");
            Assert.True(Until(play, delegate { return Net.ifIsInit(); }));
            Thread.Sleep(200);
            List<string> output = new List<string>();
            play.Do("NetManager.SocketSend heart_beat {}");
            Assert.True(Until(play, output, delegate { return output.Exists(l => l.StartsWith("server: heart_beat_rsp")); }));
        }
    }

    [Fact]
    public void AnUnreachableHostFileIsLoggedAndALaterInitNetTriesAgain()
    {
        using (Play play = new Play(Play.Notice, false))
        {
            List<string> output = play.Do("NetManager.InitNet", "wait 0.2");
            // The failed host-file lookup shows up only as a log line; nothing reaches the test as
            // an exception and the manager stays uninitialised.
            Assert.Contains(output, l => l.StartsWith("log: System.IndexOutOfRangeException"));
            Assert.False(Net.ifIsInit());
            play.server.Start();
            // hostUrl is aimed at the restarted server's current httpPort, which need not match
            // the one the session was set up with; the second InitNet inside Connected must then
            // succeed.
            Net.hostUrl = "http://127.0.0.1:" + play.server.httpPort + GameServer.Server.hostFilePath;
            Connected(play);
        }
    }
}

public class NetRuleTests
{
    [Fact]
    public void BytesToIntIsLittleEndian()
    {
        using (Play play = new Play())
        {
            NetManager net = Play.Get<NetManager>();
            // Reads four bytes from the offset, least significant first: {5,0,0,0} gives 5, and
            // from offset 1 of {9,4,3,2,1} the bytes 4,3,2,1 give 0x01020304, with the leading 9
            // skipped.
            Assert.Equal(5, net.bytesToInt(new byte[] { 5, 0, 0, 0 }, 0));
            Assert.Equal(0x01020304, net.bytesToInt(new byte[] { 9, 4, 3, 2, 1 }, 1));
        }
    }

    [Fact]
    public void PacketsAreReassembledSkippedWhenTooLongAndParsedBack()
    {
        using (Play play = new Play())
        {
            play.Do("NetManager.InitNet");
            for (int i = 0; i < 50 && !Play.Get<NetManager>().ifIsInit(); i++)
            {
                play.Do("wait 0.1");
            }
            Thread.Sleep(300);
            byte[] a = Packet("[\"heart_beat_rsp\",\"A\"]");
            byte[] b = Packet("[\"project_rsp\",\"B\"]");
            byte[] both = new byte[a.Length + b.Length];
            a.CopyTo(both, 0);
            b.CopyTo(both, a.Length);
            play.server.Push(both);
            Assert.Equal(new[] { "server: heart_beat_rsp A", "server: project_rsp B" }, Replies(play, 2));

            // The cut falls after 6 bytes, one past a's 5-byte header. The rest of a and all of b
            // come 100 ms later in a second push, and both replies must still appear in order.
            byte[] firstHalf = new byte[6];
            Array.Copy(a, firstHalf, 6);
            byte[] restAndB = new byte[both.Length - 6];
            Array.Copy(both, 6, restAndB, 0, restAndB.Length);
            play.server.Push(firstHalf);
            Thread.Sleep(100);
            play.server.Push(restAndB);
            Assert.Equal(new[] { "server: heart_beat_rsp A", "server: project_rsp B" }, Replies(play, 2));

            byte[] c = Packet("[\"heart_beat_rsp\",\"" + new string('C', 300) + "\"]");
            string cReply = "server: heart_beat_rsp " + new string('C', 300);
            play.server.Push(Join(a, b, c));
            Assert.Equal(new[] { "server: heart_beat_rsp A", "server: project_rsp B", cReply }, Replies(play, 3));
            // This push ends after the first byte of c's 4-byte length, so the length field itself
            // must be joined across pushes.
            play.server.Push(Join(a, new byte[] { c[0] }));
            Thread.Sleep(100);
            byte[] restOfC = new byte[c.Length - 1];
            Array.Copy(c, 1, restOfC, 0, restOfC.Length);
            play.server.Push(restOfC);
            Assert.Equal(new[] { "server: heart_beat_rsp A", cReply }, Replies(play, 2));

            // The first four bytes declare a 40000-byte packet, yet only nine bytes arrive. Only
            // the following packet may yield a reply, so the oversized one must print nothing and
            // not hold up what follows. That packet's object body prints as raw JSON.
            byte[] tooLong = new byte[9];
            BitConverter.GetBytes(40000).CopyTo(tooLong, 0);
            play.server.Push(tooLong);
            Thread.Sleep(100);
            play.server.Push(Packet("[\"project_rsp\", {\"a\":1}]"));
            Assert.Equal(new[] { "server: project_rsp {\"a\":1}" }, Replies(play, 1));
        }
    }

    /// <summary>
    /// Builds the pushed wire form: a 4-byte length that counts the whole packet, including the
    /// 5-byte header, in the machine's byte order (little-endian on common hardware, as bytesToInt
    /// reads it), then a byte set to 2, then the UTF-8 JSON. For example, ["heart_beat_rsp","A"] is
    /// 22 bytes, so its packet is 27.
    /// </summary>
    static byte[] Packet(string json)
    {
        byte[] body = Encoding.UTF8.GetBytes(json);
        byte[] packet = new byte[body.Length + 5];
        BitConverter.GetBytes(packet.Length).CopyTo(packet, 0);
        packet[4] = 2;
        body.CopyTo(packet, 5);
        return packet;
    }

    static byte[] Join(params byte[][] parts)
    {
        List<byte> all = new List<byte>();
        foreach (byte[] part in parts)
        {
            all.AddRange(part);
        }
        return all.ToArray();
    }

    /// <summary>
    /// Polls up to 50 frames, keeps only "server:" lines and stops once count is reached. A single
    /// frame can add several lines and a timeout returns fewer, so the callers' Assert.Equal
    /// catches both too many and too few.
    /// </summary>
    static List<string> Replies(Play play, int count)
    {
        List<string> replies = new List<string>();
        for (int i = 0; i < 50 && replies.Count < count; i++)
        {
            Thread.Sleep(20);
            replies.AddRange(play.Do("wait 0.1").FindAll(l => l.StartsWith("server:")));
        }
        return replies;
    }

    [Fact]
    public void MessagesAreWrittenAsNameAndBodyAndReadBackWhenNotPlainJson()
    {
        // The body is written as a JSON string even when it is JSON text, and JsonDataToJson nests
        // its serialised object the same way. GetFuncBody returns an object body as JSON text and
        // a string body without its quotes.
        Assert.Equal("[\"heart_beat\",\"{}\"]", JsonTools.StrToJson("heart_beat", "{}"));
        JsonData body = new JsonData();
        body["year"] = 21;
        Assert.Equal("[\"get_current_progress\",\"{\\\"year\\\":21}\"]", JsonTools.JsonDataToJson("get_current_progress", body));
        Assert.Equal("project_rsp", JsonTools.GetFuncName("[\"project_rsp\", {\"a\":[1,2]}]"));
        Assert.Equal("{\"a\":[1,2]}", JsonTools.GetFuncBody("[\"project_rsp\", {\"a\":[1,2]}]"));
        Assert.Equal("plain", JsonTools.GetFuncBody("[\"x\",\"plain\"]"));
    }
}
