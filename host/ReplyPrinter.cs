using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// The host's listener for one reply of the game server: NetManager's callers hand their listeners
/// in through RegisterFromServer; this one shows each reply it is given.
/// </summary>
public class ReplyPrinter : MonoBehaviour, IRecieveFromServer
{
    public string funcName;

    public void OnRecieve(string funcbody)
    {
        Engine.Record("server", funcName + " " + funcbody);
    }
}
