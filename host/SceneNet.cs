/*
 * Adds NetManager under the game object, with hostUrl set to the --server value followed by
 * GameServer.Server.hostFilePath. One ReplyPrinter is registered per name in replies, so each of
 * those replies is printed.
 */
using UnityEngine;

/// <summary>The game socket: NetManager, pointed at the game-server stand-in, and the host's listeners.</summary>
public static partial class Scene
{
    static readonly string[] replies = { "heart_beat_rsp", "get_user_ranklist_rsp", "get_user_ranklist_last_rsp", "project_rsp" };

    static void BuildNet(GameObject game)
    {
        NetManager net = Add<NetManager>("NetManager", game.transform);
        net.hostUrl = settings.server + GameServer.Server.hostFilePath;
        foreach (string reply in replies)
        {
            ReplyPrinter printer = Add<ReplyPrinter>("ReplyPrinter." + reply, net.transform);
            printer.funcName = reply;
            net.RegisterFromServer(printer, reply);
        }
    }
}
