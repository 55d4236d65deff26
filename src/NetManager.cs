/*
 * Keeps one TCP link to a game server and routes its messages to registered receivers. InitSocket
 * reads a host file, resolves the server and starts a thread that connects and runs SocketReceive.
 * That thread cuts the stream into packets (4-byte length, type byte, UTF-8 JSON) and adds each
 * JSON string to msgList under a lock. On the main thread, DistributionMessageFormList queues each
 * message once per receiver in funcDict, and Update delivers the queue every 0.1 s. SocketSend
 * frames outgoing JSON the same way, and for some requests it starts a timer that reconnects
 * unless a matching reply arrives in time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine;
using System.IO;

public class NetManager : MonoBehaviour
    {

    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static NetManager instance = null;
    /// <summary>
    /// Static, so registrations are shared by every NetManager and outlive it; the key is the
    /// function name of an incoming message.
    /// </summary>
    public static Dictionary<string, List<IRecieveFromServer>> funcDict = new Dictionary<string, List<IRecieveFromServer>>();

    /// <summary>
    /// Pairs one receiver with the body string it must get; DistributionMessageFormList fills the
    /// queue and NetUpdate drains it, both on the main thread.
    /// </summary>
    public struct WaitForSend
    {
        public IRecieveFromServer ir;
        public string jd;

        public WaitForSend(IRecieveFromServer ir, string jd)
        {
            this.ir = ir;
            this.jd = jd;
        }
    }

    public static Queue<WaitForSend> waitforSend = new Queue<WaitForSend>();

    public bool useLocalServer;
    //获取服务器地址的Host文件
    public string hostUrl = "http://host.example/cn_Host/m_host.txt";
    public string strLog;

    private bool isIniting;

    private Player m_Player;
    private bool isIpV6;//'IPv6'或者'IPv4'标志位
    private string serverIp;//server的IP地址
    private int port;//Server的端口号
    private int port_2;//Server的端口号

    private Socket socket;//socket对象
    private IPAddress ip;
    private IPEndPoint iep;
    private string recvStr; //接收的字符串
    private string sendStr; //发送的字符串
    private int recvLen;//接收的数据长度
    private Thread connectThread; //连接线程
    /// <summary>
    /// Set true as soon as InitSocket starts the receive thread, before that thread has connected;
    /// SocketSend therefore also checks socket.Connected.
    /// </summary>
    private bool isInit;

    /// <summary>
    /// Seconds between NetUpdate runs.
    /// </summary>
    float TimeRate = 0.1f;

    float tempTime = 0;

    /// <summary>
    /// Both get replaced later: recvData by 30 KB buffers in SocketReceive, sendData by each packet
    /// SocketSend builds.
    /// </summary>
    byte[] recvData = new byte[1024];
    byte[] sendData = new byte[1024];

    public string GetTipText()
    {
        return tipText;
    }
    public string GetTipTypeText()
    {
        return tipTypeText;
    }
     string tipText = string.Empty;
     string tipTypeText = string.Empty;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

    }

    // Use this for initialization
    void Start()
    {
        // Needs an object tagged Player that has a Player component; its money is written into
        // strLog on each send.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // The dispatch loop runs for the object's whole life, but it only drains msgList while
        // isInit is true.
        StartCoroutine(DistributionMessageFormList());

    }

    public void InitNet()
    {
        StartCoroutine(InitSocket());
    }

    public bool ifIsInit()
    {
        return isInit;
    }

    // Update is called once per frame
    void Update()
    {
        tempTime += Time.deltaTime;
        // The remainder is kept: with 0.06 s frames the counter reads 0.06, then 0.12 (runs,
        // leaves 0.02), 0.08, 0.14 (runs); at most one run per frame.
        if (tempTime > TimeRate)
        {
            NetUpdate();
            tempTime -= TimeRate;
        }
    }

    void NetUpdate()
    {
        // Delivers every queued item in order; an exception from one receiver is printed and the
        // rest are still delivered.
        while (waitforSend.Count > 0)
        {
            try
            {
                WaitForSend wait = waitforSend.Dequeue();
                wait.ir.OnRecieve(wait.jd);
            }
            catch (System.Exception e)
            {
                print("not exit" + e);
            }
        }
    }

    /// <summary>
    /// /通过url获得serveriP地址
    /// </summary>
    /// <returns></returns>
    public IEnumerator InitSocket()
    {
        yield return null;

        // After one frame, returns at once if a setup is running or isInit is already true, so
        // overlapping calls from SocketSend or SendEventListener start no second thread.
        if (isIniting || isInit)
            yield break;

        isIniting = true;

        // Ends any old receive thread and closes the old socket before a new one is made.
        SocketQuit();

        if (!isInit)
        {

            // The host file is downloaded even when useLocalServer is set, and its text is then
            // not read.
            WWW www = new WWW(hostUrl);

            yield return www;

            try
            {
                if (useLocalServer)
                {
                    // Local mode uses a fixed address and port 2001 and leaves isIpV6 unchanged.
                    port = 2001;
                    serverIp = "192.168.0.180";
                }
                else
                {
                    //获取Host文件地址
                    string strData = www.text;

                    //根据换行截取 得到ping检测数据 和 登录可用的数据
                    string[] sArray = strData.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

                    //第一个为 "test" 或者 “basic”
                    string strType = sArray[0];

                    //登录服务器数据1
                    string[] sArrayServerIpPortData_1 = sArray[1].Split(' ');

                    //登录服务器数据2
                    string[] sArrayServerIpPortData_2 = sArray[2].Split(' ');

                    string serverIpData = string.Empty;
                    int serverPort = 0;

                    // The host text needs three or more CRLF-separated lines, with lines two and
                    // three each holding an address and a port. For "test\r\nhostA 9000\r\nhostB
                    // 9001", hostA and 9000 are used; any other first line picks hostB and 9001.
                    // Fewer lines or a non-numeric port throws into the catch.
                    if (strType == "test")
                    {
                        serverIpData = sArrayServerIpPortData_1[0];
                        serverPort = int.Parse(sArrayServerIpPortData_1[1]);
                    }
                    else
                    {
                        serverIpData = sArrayServerIpPortData_2[0];
                        serverPort = int.Parse(sArrayServerIpPortData_2[1]);
                    }
                    port = serverPort;
                    // Only the first address from DNS is used; its family decides whether
                    // SocketConnet makes an IPv6 or IPv4 socket.
                    IPHostEntry IPHost = Dns.GetHostEntry(serverIpData);
                    IPAddress[] addresses = IPHost.AddressList;
                    IPAddress address = addresses[0];
                    ip = address;

                    if (address.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        isIpV6 = true;
                    }
                    else
                    {
                        isIpV6 = false;
                    }
                }
                //连接服务器

                if (useLocalServer)
                {
                    ip = IPAddress.Parse(serverIp);
                    iep = new IPEndPoint(ip, port);
                }
                else
                {
                    iep = new IPEndPoint(ip, port);
                }
                //开启一条线程连接服务器
                connectThread = new Thread(new ThreadStart(SocketReceive));
                // The thread both connects and receives; isInit below is set right after it
                // starts, not after it connects.
                connectThread.Start();
                // Clears any pending reply timeout, so an earlier SendEventListener that fires
                // later does not reconnect again.
                isNeedListen = false;
                isInit = true;
                isIniting = false;

            }
            catch (System.Exception e)
            {
                // The error is logged and isInit stays false, so a later InitSocket call tries
                // again.
                Debug.Log(e);
                isIniting = false;
            }

        }

        isIniting = false;
    }

    public void UnRegisterFromServer(IRecieveFromServer ir, string funcName)
    {
        // Removes one occurrence of ir from the list for funcName; an unknown name is only logged.
        List<IRecieveFromServer> list = new List<IRecieveFromServer>();
        if (funcDict.ContainsKey(funcName))
        {
            list = funcDict[funcName];
            list.Remove(ir);
            funcDict[funcName] = list;
        }
        else
        {
            Debug.Log(ir + " no regisrer " + funcName);
            return;
        }
    }

    /// <summary>
    /// Adding the same receiver twice for one name puts it in the list twice, so it gets each
    /// message twice.
    /// </summary>
    public void RegisterFromServer(IRecieveFromServer ir, string funcName)
    {
        List<IRecieveFromServer> list = new List<IRecieveFromServer>();

        if (funcDict.ContainsKey(funcName))
        {
            list = funcDict[funcName];
            list.Add(ir);
            funcDict[funcName] = list;
        }
        else
        {
            list.Add(ir);
            funcDict.Add(funcName, list);
        }
    }

    /// <summary>
    /// Same removal as UnRegisterFromServer, but an unknown funcName is ignored without logging.
    /// </summary>
    public void DeleteFromServer(IRecieveFromServer ir, string funcName)
    {
        List<IRecieveFromServer> list = new List<IRecieveFromServer>();
        if (funcDict.ContainsKey(funcName))
        {
            list = funcDict[funcName];
            list.Remove(ir);
            funcDict[funcName] = list;
        }
    }

    /// <summary>
    /// The receive thread appends through DistributionMessage and DistributionMessageFormList
    /// removes from the front.
    /// </summary>
    List<string> msgList = new List<string>();

    //接收线程添加、主线程读取和移除，都要锁住msgList
    void DistributionMessage(string msg)
    {
        lock (msgList) { msgList.Add(msg); }
    }

    IEnumerator DistributionMessageFormList()
    {
        yield return null;
        while (true)
        {

            if (isInit)
            {
                while (msgList.Count > 0)
                {
                    string strBuffer;
                    // The head is read under the lock but removed only after it is queued;
                    // messages that arrive meanwhile go behind it, so order is kept.
                    lock (msgList) { strBuffer = msgList[0]; }
                    string funcName = string.Empty;
                    string funcValue = null;
                    try
                    {

                        // First tries a JSON value whose first two entries are strings, such as
                        // ["name","body"]; anything else falls back to JsonTools.
                        JsonData jd = JsonMapper.ToObject(strBuffer);
                        funcName = (string)jd[0];
                        funcValue = (string)jd[1];
                    }
                    catch
                    {
                        funcName = JsonTools.GetFuncName(strBuffer);
                        funcValue = JsonTools.GetFuncBody(strBuffer);
                    }
                    // Any of these four replies clears the single isNeedListen flag, which cancels
                    // whichever reply timer is pending.
                    if (funcName == "get_user_ranklist_rsp" || funcName == "get_user_ranklist_last_rsp" || funcName == "heart_beat_rsp" || funcName == "project_rsp")
                    {
                        isNeedListen = false;
                    }
                    // Messages with no registered receiver are removed without being delivered.
                    if (funcDict.ContainsKey(funcName))
                    {
                        List<IRecieveFromServer> irList = new List<IRecieveFromServer>();
                        irList = funcDict[funcName];
                        for (int i = 0; i < irList.Count; i++)
                        {
                            waitforSend.Enqueue(new WaitForSend(irList[i], funcValue));
                        }
                    }
                    lock (msgList) { msgList.RemoveAt(0); }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }


    /// <summary>
    /// 向服务器发消息
    /// </summary>
    public void SocketSend(string funcName, JsonData funcValue)
    {
        // With no network the call returns without sending, logging or reconnecting.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        string sendStr = JsonTools.JsonDataToJson(funcName, funcValue);
        // Every outgoing packet uses type byte 2.
        sendData = GetDataPackage(sendStr.Length, 2, sendStr);
        try
        {
            if (socket != null && socket.Connected && isInit)
            {
                // These four requests start a reply timer: 10 s for the two rank lists, 3 s for
                // the others.
                if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last" || funcName == "heart_beat" || funcName == "get_current_progress")
                {
                    //需要监听某些Socket消息的自定义时间
                    isNeedListen = true;

                    //不同消息自定义监听时间
                    if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last")
                    {
                        net_WaitTime = 10f;
                    }
                    else
                    {
                        net_WaitTime = 3f;
                    }

                    // SendEventListener reads net_WaitTime before its first yield, so it waits for
                    // the value set just above.
                    StartCoroutine(SendEventListener());
                }

                socket.Send(sendData, sendData.Length, SocketFlags.None);
                strLog += '\n' + funcName + '\n' + " y: " + GameDataController.year + " m: " + m_Player.GetTotalMoney();
            }
            else
            {
                // While not connected the message is not sent; only a reconnect is started.
                Debug.Log("重新建立链接");
                isInit = false;
                StartCoroutine(InitSocket());
            }
        }
        catch (System.Exception e)
        {
            // A failed send marks the link down but starts no reconnect; the next send sees isInit
            // false and starts InitSocket.
            isInit = false;
            strLog += (e + "\n");
            Debug.Log("断线" + e);
        }
    }
    int sendCount = 0;
    /// <summary>
    /// Same as the JsonData overload, but the body is a string, and a failed send logs the attempt
    /// count sendCount.
    /// </summary>
    public void SocketSend(string funcName, string funcValue)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        string sendStr = JsonTools.StrToJson(funcName, funcValue);
        sendData = GetDataPackage(sendStr.Length, 2, sendStr);
        try
        {
            if (socket != null && socket.Connected && isInit)
            {

                if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last" || funcName == "heart_beat" || funcName == "get_current_progress")
                {
                    //需要监听某些Socket消息的自定义时间
                    isNeedListen = true;

                    //不同消息自定义监听时间
                    if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last")
                    {
                        net_WaitTime = 10f;
                    }
                    else
                    {
                        net_WaitTime = 3f;
                    }

                    StartCoroutine(SendEventListener());
                }

                socket.Send(sendData, sendData.Length, SocketFlags.None);
                strLog += '\n' + funcName + '\n' + " y: " + GameDataController.year + " m: " + m_Player.GetTotalMoney();
            }
            else
            {
                Debug.Log("重新建立链接");
                isInit = false;
                StartCoroutine(InitSocket());
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e + sendCount.ToString() + "fail to send ： " + sendStr);
            isInit = false;
            strLog += (e + "\n");
            Debug.Log("断线" + e);
        }
        // Counts every call that passed the reachability check, whether or not it sent.
        sendCount++;
    }

    /// <summary>
    /// 服务器接收线程
    /// </summary>
    void SocketReceive()
    {
        string intercept = string.Empty;
        int totalLen = 0;
        int nowLen = 0;
        bool isNewPackage = true;
        // Runs on connectThread: it connects first, then loops forever on blocking reads, and only
        // SocketQuit ends it.
        SocketConnet();
        byte[] totalData = new byte[30 * 1024]; ;
        //上一个包之后剩下的字节：包头不完整，或不止一个包
        byte[] leftData = new byte[30 * 1024];
        // leftData and leftLen hold bytes from the previous round that follow a finished packet.
        int leftLen = 0;
        while (true)
        {
            recvData = new byte[30 * 1024];
            Array.Copy(leftData, recvData, leftLen);
            // Left bytes holding a whole packet are split first; otherwise new bytes follow them.
            bool whole = leftLen >= 4 && bytesToInt(recvData, 0) <= leftLen;
            // If the carried bytes already hold a whole packet, no read is done; otherwise new
            // bytes are read after them, and recvLen then counts both.
            recvLen = whole ? leftLen : socket.Receive(recvData, leftLen, recvData.Length - leftLen, SocketFlags.None);//接收数据
            // A zero-byte read means the peer closed the connection; SocketConnet is called and
            // the loop retries after 10 ms.
            if (recvLen == 0)//当服务器关闭的时候
            {
                SocketConnet();
                Thread.Sleep(10);
                continue;
            }
            if (!whole) recvLen += leftLen;
            leftLen = 0;
            // Any exception while splitting is swallowed and the loop goes on to the next read.
            try
            {
                if (isNewPackage)
                {
                    byte[] lenByte = new byte[4];
                    Array.Copy(recvData, 0, lenByte, 0, 4);
                    totalLen = bytesToInt(lenByte, 0);
                    // A length outside 5 to 30720 drops this whole read; the next read starts a
                    // new packet.
                    if (!IsValidPackageLength(totalLen))
                    {
                        continue;
                    }
                    if (totalLen == recvLen)
                    {
                        recvStr = GetJsonFromByte(recvData);
                        DistributionMessage(recvStr);
                        totalData = new byte[30 * 1024];
                    }
                    else if (totalLen > recvLen)
                    {
                        // Packet incomplete: what arrived is stored, and reading goes on until
                        // nowLen reaches totalLen.
                        isNewPackage = false;
                        Array.Copy(recvData, 0, totalData, nowLen, recvLen);
                        nowLen += recvLen;
                        continue;
                    }
                    else
                    {
                        //一次收到不止一个包：按下面拆分
                        isNewPackage = false;
                    }
                }
                // Either continues a packet split over reads, or, after the else above, splits a
                // read that holds more than one packet, with nowLen at 0.
                if (!isNewPackage)
                {
                    // Example: totalLen 100 and nowLen 60: a read of 40 completes the packet,
                    // while a read of 30 leaves it waiting at 90.
                    if (totalLen == nowLen + recvLen)
                    {
                        Array.Copy(recvData, 0, totalData, nowLen, recvLen);
                        nowLen += recvLen;
                        recvStr = GetJsonFromByte(totalData);
                        DistributionMessage(recvStr);
                        nowLen = 0;
                        totalData = new byte[30 * 1024];
                        isNewPackage = true;
                    }
                    else if (totalLen > nowLen + recvLen)
                    {
                        Array.Copy(recvData, 0, totalData, nowLen, recvLen);
                        nowLen += recvLen;
                    }
                    else if (totalLen < nowLen + recvLen)
                    {
                        Array.Copy(recvData, 0, totalData, nowLen, totalLen - nowLen);
                        recvStr = GetJsonFromByte(totalData);
                        DistributionMessage(recvStr);
                        totalData = new byte[30 * 1024];
                        // Example: totalLen 100, nowLen 60, recvLen 70 gives 40 bytes to finish
                        // this packet and restLen = 30 for the next.
                        int restLen = recvLen - (totalLen - nowLen);
                        byte[] restData = new byte[30 * 1024];
                        Array.Copy(recvData, (totalLen - nowLen), restData, 0, restLen);
                        nowLen = 0;
                        isNewPackage = true;
                        byte[] lenByte = new byte[4];
                        Array.Copy(restData, 0, lenByte, 0, 4);
                        totalLen = bytesToInt(lenByte, 0);
                        print(totalLen);
                        // Example: restLen 3 cannot hold a 4-byte header, and totalLen 20 with
                        // restLen 50 means another whole packet follows; in both cases the bytes
                        // are carried to the next round.
                        if (restLen < 4 || totalLen < restLen)
                        {
                            //包头不完整或剩下不止一个包：下一轮从头拆
                            Array.Copy(restData, leftData, restLen);
                            leftLen = restLen;
                            totalLen = 0;
                        }
                        else if (!IsValidPackageLength(totalLen))
                        {
                            // An invalid next length drops the remaining bytes; the next read
                            // starts a new packet.
                            totalLen = 0;
                        }
                        else if (totalLen == restLen)
                        {
                            recvStr = GetJsonFromByte(restData);
                            DistributionMessage(recvStr);
                        }
                        else if (totalLen > restLen)
                        {
                            // nowLen is 0 here, so afterwards it equals restLen and the packet
                            // continues over the next reads.
                            isNewPackage = false;

                            Array.Copy(restData, 0, totalData, 0, restLen);
                            nowLen += restLen;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

    }


    /// <summary>
    /// Reads four bytes from offset as a little-endian int: bytes 7, 0, 0, 0 give 7.
    /// </summary>
    public int bytesToInt(byte[] src, int offset)
    {
        return (src[offset] & 0xFF)
                | ((src[offset + 1] & 0xFF) << 8)
                | ((src[offset + 2] & 0xFF) << 16)
                | ((src[offset + 3] & 0xFF) << 24);
    }

    /// <summary>
    /// Lengths include the 5-byte header, so 5 means an empty body, and 30 × 1024 = 30720 matches
    /// the receive buffers.
    /// </summary>
    private bool IsValidPackageLength(int len)
    {
        return len >= 5 && len <= 30 * 1024;
    }


    /// <summary>
    /// report_user_data is not one of the timed requests, so it starts no reply timer.
    /// </summary>
    public void SendBeatToServer()
    {
        SocketSend("report_user_data", new JsonData());
    }

    /// <summary>
    /// Stops the receive thread, closes the socket and clears isInit; InitSocket calls it first,
    /// and so do destroying the object and quitting the app.
    /// </summary>
    public void SocketQuit()
    {
        if (connectThread != null)
        {
            connectThread.Interrupt();
            connectThread.Abort();
            connectThread = null;
        }
        if (socket != null)
        {
            socket.Close();
            socket = null;
        }
        isInit = false;
    }
    void OnApplicationQuit()
    {
        SocketQuit();
    }

    /// <summary>
    /// Only clears the flag; the socket and thread stay until the next InitSocket.
    /// </summary>
    public void SetIsInItFalse()
    {
        isInit = false;
    }
    /// <summary>
    /// If a socket exists, tears the link down and returns false without connecting. Otherwise
    /// makes a TCP socket of the family chosen in InitSocket and connects, blocking, and returns
    /// false on failure.
    /// </summary>
    public bool SocketConnet()
    {
        if (socket != null)
        {
            SocketQuit();
            return false;
        }
        try
        {

            if (isIpV6)
            {
                socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }
            else
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }

            socket.Connect(iep);
        }
        catch (Exception e)
        {
            print(e);
            return false;
        }

        return true;
    }


    /// <summary>
    /// Example: json "{}" is 2 UTF-8 bytes, so the header holds 7 and the packet is 7 bytes:
    /// length, type, then JSON. BitConverter uses the machine's byte order, which matches
    /// bytesToInt on little-endian devices.
    /// </summary>
    private byte[] GetDataPackage(int msgLength, int type, string json)//获取数据报的head
    {
        byte[] head = new byte[4];
        head = System.BitConverter.GetBytes(Encoding.UTF8.GetByteCount(json) + 5);
        byte[] jsonByte = Encoding.UTF8.GetBytes(json);
        byte[] typeHead = new byte[]
        {
            (byte)type
        };

        byte[] dataByte = new byte[5 + jsonByte.Length];
        head.CopyTo(dataByte, 0);
        typeHead.CopyTo(dataByte, 4);
        jsonByte.CopyTo(dataByte, 5);

        return dataByte;
    }

    // totalByte受到的所有消息体
    private string GetJsonFromByte(byte[] totalByte)
    {
        // Takes the body length as the header value minus 5 and decodes that many bytes from
        // offset 5; any later bytes in the buffer are ignored.
        byte[] lenByte = new byte[4];
        Array.Copy(totalByte, 0, lenByte, 0, 4);

        byte[] typeByte = new byte[1];
        Array.Copy(totalByte, 4, typeByte, 0, 1);

        int jsonByteLen = BitConverter.ToInt32(totalByte, 0) - 5;


        byte[] jsonByte = new byte[jsonByteLen];
        Array.Copy(totalByte, 5, jsonByte, 0, jsonByteLen);

        return Encoding.UTF8.GetString(jsonByte);
    }

    void OnDestroy()
    {
        SocketQuit();
    }

    /// <summary>
    /// One flag shared by all pending timers: timed sends set it, and their replies or InitSocket
    /// clear it.
    /// </summary>
    bool isNeedListen;
    float net_WaitTime = 3;

    /// <summary>
    /// /发送请求后在等待时间内未接受到对方消息 认为链接断开
    /// </summary>
    /// <returns></returns>
    IEnumerator SendEventListener()
    {
        // Fires once after net_WaitTime; if isNeedListen is still set, no awaited reply came and
        // the connection is rebuilt.
        yield return new WaitForSeconds(net_WaitTime);

        if (isNeedListen) //需要监听服务器返回值
        {
            isInit = false;
            StartCoroutine(InitSocket());
        }
    }
}
