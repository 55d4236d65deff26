/*
 * On start, sends one get_current_progress request with a guest id, the given name, age and money,
 * the province from LocationByIP and the platform "android", after NetManager has been set up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Text;
using UnityEngine.UI;

public class NetTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(CommitData("TestUser", 50, 2000000));
    }

    IEnumerator CommitData(string name, int age, long money)
    {
        yield return StartCoroutine(NetManager.instance.InitSocket());
        // InitSocket returns once the receive thread has started; this one-second pause comes
        // before SocketSend checks that the socket is connected.
        yield return new WaitForSeconds(1f);
        if (NetManager.instance.ifIsInit())
        {
            JsonData json = new JsonData();
            json["openid"] = GetGuestId();
            json["name"] = name;
            json["age"] = age;
            json["money"] = money;
            json["province"] = LocationByIP.instance.GetProvince();
            json["plat"] = ("android");
            NetManager.instance.SocketSend("get_current_progress", json);
        }
    }

    IEnumerator GetRankListData()
    {
        yield return StartCoroutine(NetManager.instance.InitSocket());
        yield return new WaitForSeconds(1f);
        if (NetManager.instance.ifIsInit())
        {
            JsonData json = new JsonData();
            NetManager.instance.SocketSend("get_user_ranklist", json);
        }
    }

    string GetGuestId()
    {
        if (PlayerPrefs.GetString("openid") == string.Empty)
        {
            // GetString returns an empty string for a missing key, so the id is made only once,
            // from the first 16 characters of a new GUID, and then saved.
            PlayerPrefs.SetString("openid", System.Guid.NewGuid().ToString().Substring(0, 16));
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetString("openid");
    }
}
