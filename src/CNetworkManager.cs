/*
 * Finds game servers over HTTP, remembers the chosen one in PlayerPrefs, keeps one asynchronous
 * socket connection, and routes incoming protobuf commands to callbacks keyed by module and
 * command. GetServerList fills the servers table and picks LastServer. GetServerResourceInfo then
 * adds that server's zone name, port and resource address. Connect opens the socket, and its
 * result is reported to the caller on the next FixedUpdate. Each send can register a reply handler
 * in Handle and is throttled by MessageCD, and FixedUpdate drains the client's queue into
 * Handle.Do. The socket client, the handler table and the cooldown table are static, so they are
 * shared by every instance.
 */
using cmd;
using LitJson;
using Sellelio.Unity.Net.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// Callback that receives one decoded command; Handle.Do calls it with the message taken from the
/// socket queue or built by SimulateServerTestMessage.
/// </summary>
public delegate void MsgHandle(ProtobufCommand data);

public class CNetworkManager : MonoSingleton<CNetworkManager>
{
    /// <summary>
    /// One entry of the server list, filled either by AddServer or from the JSON returned by
    /// GetServerList; zoneName, port and resServerIP stay unset until GetServerResourceInfo fills
    /// them for the chosen server.
    /// </summary>
    public class ServerInfo
    {
        /// <summary>
        /// Key of this entry in servers and the value saved under the PlayerPrefs key "Server" when
        /// the server becomes LastServer.
        /// </summary>
        public int ID;
        public string IP;
        public string name;
        public NetState state;
        public string resServerIP;
        public string zoneName;
        public int port;
        public string mark;
        public string line;//服务器状态标记(推荐，热门...)
        public int isrec; //0服务器不推荐，1服务器推荐
        public int ishot;//热门服务器标记
        public string startDate;//开服时间
    }
    /// <summary>
    /// Input for SendRequestNoAES: url is the POST target and each parmeterDic entry becomes one
    /// key=value pair of the form body.
    /// </summary>
    public class Requestparameter
    {
        public string appId;
        public string appKey;
        public string url;
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each parameter name can appear only once per
        /// request.
        /// </summary>
        public Dictionary<string, string> parmeterDic = new Dictionary<string, string>();
    }
    /// <summary>
    /// States passed to onTimeOut callbacks: Send when a request with a callback goes out, WaitBack
    /// after StartShowWaitTime seconds, TimeOut when the handler timer fires, Back when the reply
    /// arrives, and HeartbeatOver (through Utils.DefaultTimeout) when a send is tried without a
    /// client.
    /// </summary>
    public enum MsgState
    {
        Send, WaitBack, TimeOut, HeartbeatOver, Back, SendFailed
    }

    /// <summary>
    /// Values arrive as the raw "status" integer in the server-list JSON and are cast with no range
    /// check, so a number outside this list gets no case in GetServerStateText.
    /// </summary>
    public enum NetState
    {
        Normal = 1,//正常
        OpeningSoon = 2,//敬请期待
        CombineSonn = 3,//准备合服
        Maintenance = 4,//维护中
        CloseServer = 5,
        Full = 6,//爆满
        DeleteTest=7,
    }

    public const bool CheckSendMessage = true;
    public const bool DisabledNetworkCDFeature = false;

    /// <summary>
    /// Called by KeepAlive once the socket has gone kKeepAliveIntervalSeconds without a send, and
    /// again at each interval after that until the next send.
    /// </summary>
    public System.Action keepAlive;
    #region KeepLive

    /// <summary>
    /// Used both as the first delay and as the repeat period of the KeepAlive invoke, in seconds.
    /// </summary>
    private const int kKeepAliveIntervalSeconds = 180;

    /// <summary>
    /// Milliseconds assigned to HttpWebRequest.Timeout, so each blocking HTTP call waits at most
    /// about 8 seconds.
    /// </summary>
    const int kPostTimeoutTime = 8000;

    /// <summary>
    /// Cache behind LastServer. GetServerResourceInfo reads this field directly, so LastServer or
    /// GetServerList must have set it first.
    /// </summary>
    ServerInfo lastServer;

    /// <summary>
    /// Unity invokes this by its string name, so the name must stay the same as the strings used in
    /// KeepAliveScheduler.
    /// </summary>
    void KeepAlive()
    {
        if (keepAlive != null)
        {
            keepAlive();
        }
    }

    /// <summary>
    /// Each send restarts the timer. For example, with sends at 0 s and 100 s, KeepAlive fires at
    /// 280 s and 460 s, and keeps firing until the next send.
    /// </summary>
    void KeepAliveScheduler()
    {
        CancelInvoke("KeepAlive");
        InvokeRepeating("KeepAlive", kKeepAliveIntervalSeconds, kKeepAliveIntervalSeconds);
    }
    #endregion

    #region Server

    public string serverHost = "203.0.113.10";
    public int serverPort = 6001;
    /// <summary>
    /// The key is the server ID: AddServer uses the current count, while the JSON path uses
    /// "serverid".
    /// </summary>
    public Dictionary<int, ServerInfo> servers = new Dictionary<int, ServerInfo>();//服务器列表 key:serverID

    /// <summary>
    /// Both URLs stay empty until SetConnectWhichServer assigns them; the two HTTP requests read
    /// them only after that call.
    /// </summary>
    public string urlGetserver = string.Empty;
    public string urlAddress = string.Empty;

    string token = "YOUR_TOKEN";
    public string appID = "YOUR_APP_ID";
    public string appKey = "YOUR_APP_KEY";
    string channleId = "YOUR_CHANNEL_ID";
    public string gameId = "105";
    /// <summary>
    /// Init copies the platform ID here only when the plugin is enabled; otherwise the form field
    /// is sent as an empty value.
    /// </summary>
    string platformid = string.Empty;

    /// <summary>
    /// Writes a text ID through the ref argument and returns a flag for the state. For example,
    /// Full sets 35012 and returns true, while Maintenance sets 35010 and returns false. A state
    /// without a case leaves textID unchanged and returns false.
    /// </summary>
    public bool GetServerStateText(ref int textID, NetState state)
    {
        var statemarked = false;
        switch (state)
        {
            case NetState.Normal:
                textID = 35007;
                statemarked = true;
                break;
            case NetState.OpeningSoon:
                textID = 25008;
                statemarked = false;
                break;
            case NetState.CombineSonn:
                textID = 35009;
                statemarked = true;
                break;
            case NetState.Maintenance:
                textID = 35010;
                statemarked = false;
                break;
            case NetState.CloseServer:
                textID = 35011;
                statemarked = false;
                break;
            case NetState.Full:
                textID = 35012;
                statemarked = true;
                break;
            case NetState.DeleteTest:
                textID = 35013;
                statemarked = true;
                break;
            default:
                break;
        }
        return statemarked;
    }

    public ServerInfo LastServer
    {
        get
        {
            // When nothing is cached, the saved ID (default 0) is looked up and TryGetValue caches
            // the match. For example, a saved 12 that is in the list returns and caches server 12.
            if (lastServer == null)
            {
                var serverID = PlayerPrefs.GetInt("Server", 0);
                // When the saved ID is missing, the saved ID is reset to 0 and server 0 is tried.
                // If that is missing too, a fresh ServerInfo is returned without caching it, so
                // the next read repeats the lookup.
                if (!servers.TryGetValue(serverID, out lastServer))
                {
                    serverID = 0;
                    PlayerPrefs.SetInt("Server", serverID);
                    Debug.LogError("there is no any server at all!");
                    return servers.TryGetValue(serverID, out lastServer) ? lastServer : new ServerInfo();
                }
                return servers[serverID];
            }
            else
            {
                return lastServer;
            }
        }
        set
        {
            // Only a change of reference writes PlayerPrefs. Value must be non-null because its ID
            // is read.
            if (lastServer != value)
            {
                PlayerPrefs.SetInt("Server", value.ID);
                lastServer = value;
            }
        }
    }

    /// <summary>
    /// Names that are null or empty are ignored. The ID is the count before insertion, so six calls
    /// on an empty table give IDs 0 to 5.
    /// </summary>
    public void AddServer(string IP, string name, NetState state)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        ServerInfo ServerInfo = new ServerInfo();
        ServerInfo.IP = IP;
        ServerInfo.name = name;
        ServerInfo.state = state;
        ServerInfo.ID = servers.Count;
        servers[servers.Count] = ServerInfo;
    }

    public int GetServerCount()
    {
        return servers.Count;
    }

    /// <summary>
    /// Returns null for an unknown ID instead of throwing.
    /// </summary>
    public ServerInfo GetServerInfo(int serverID)
    {
        ServerInfo info;
        if (servers.TryGetValue(serverID, out info))
        {
            return info;
        }
        return null;
    }

    /// <summary>
    /// 设置连接哪个服务器地址
    /// </summary>
    private void SetConnectWhichServer()
    {
        // Picks the pair of list/address endpoints from PlatformPlugin.ConnetServer. A value
        // without a case leaves both URLs as they were.
        Main.Log("PlatformPlugin.Instance.ConnetServer" + PlatformPlugin.Instance.ConnetServer.ToString());
        switch (PlatformPlugin.Instance.ConnetServer)
        {
            case ConnectServerURL.RenveLix:
                {
                    urlGetserver = "http://192.168.3.169:8080/game/getserver.do";
                    urlAddress = "http://192.168.3.169:8080/game/getaddress.do";
                }
                break;
            case ConnectServerURL.GarnoZo:
                {
                    urlGetserver = "http://192.168.3.123:8080/game/getserver.do";
                    urlAddress = "http://192.168.3.123:8080/game/getaddress.do";
                }
                break;
            case ConnectServerURL.SelmeRa:
                {
                    urlGetserver = "http://192.168.3.251:8080/game/getserver.do";
                    urlAddress = "http://192.168.3.251:8080/game/getaddress.do";
                }
                break;
            case ConnectServerURL.WelriRex:
                {
                    urlGetserver = "http://192.168.3.187:8080/game/getserver.do";
                    urlAddress = "http://192.168.3.187:8080/game/getaddress.do";
                }
                break;
            case ConnectServerURL.NormalPublish:
                {
                    urlGetserver = "http://callback.platform.example/game/getserver.do";
                    urlAddress = "http://callback.platform.example/game/getaddress.do";
                }
                break;
        }
    }
    /// <summary>
    /// 取服务器信息
    /// </summary>
    /// <returns></returns>
    public bool GetServerList()
    {
        // With the plugin disabled, a fixed local list is added and true is returned with no HTTP
        // call. Otherwise a form POST is sent and the JSON reply is parsed. False is returned for
        // an empty reply, null JSON or a code other than 1. An exception is logged and falls
        // through to return true.
        try
        {
            if (!PlatformPlugin.IsEnable)
            {
                AddServer("203.0.113.10", "外网", NetState.Maintenance);
                AddServer(CGlobleConfig.strLoginServer_, "内网", NetState.Normal);
                AddServer("192.168.1.15", "压测", NetState.CloseServer);
                AddServer("192.168.3.68", "赵一", NetState.Normal);
                AddServer("192.168.3.235", "钱二", NetState.Normal);
                AddServer("192.168.3.191", "孙三", NetState.Normal);
                return true;
            }
            // Must run first, since the request URL is read from urlGetserver on the next lines.
            SetConnectWhichServer();
            Requestparameter requestpar = new Requestparameter();
            requestpar.appId = appID;
            requestpar.appKey = appKey;
            requestpar.url = urlGetserver.Trim();
            requestpar.parmeterDic.Add("gameid", gameId);
            requestpar.parmeterDic.Add("token", PlatformPlugin.Instance.Account.token);
            requestpar.parmeterDic.Add("platformid", platformid);
            requestpar.parmeterDic.Add("userid", PlatformPlugin.Instance.Account.ID);
            requestpar.parmeterDic.Add("debug", PlatformPlugin.Instance.debugMode.ToString());
            requestpar.parmeterDic.Add("channel", PlatformPlugin.Instance.chanal);//渠道ID
            requestpar.parmeterDic.Add("version", PlatformPlugin.Instance.version.ToString());
            // Synchronous call: the calling thread blocks until the reply arrives or the request
            // times out, and any failure comes back as an empty string.
            string strJson = SendRequestNoAES(requestpar);
            Debug.Log(strJson);
            if (string.IsNullOrEmpty(strJson))
            {
                UITipManager.Instance().ShowTip(37117, null, null, null, null,3f);
                return false;
            }
            JsonData serverbackdata = JsonMapper.ToObject(strJson);
            if (serverbackdata == null)
            {
                Main.LogError("Can't get any json data. And try it again.");
                return false;
            }
            // A code of 1 means success, and "result" is then read as an array of server objects
            // whose fields are cast directly, so a missing or mistyped field throws into the catch
            // below.
            if (((int)serverbackdata["code"]) == 1)
            {
                JsonData data = serverbackdata["result"];
                bool ishistoryopen = false;
                for (int i = 0; i < data.Count; i++)
                {
                    JsonData jsondata = data[i];

                    // An entry flagged with ishistory 1 becomes LastServer, and its ID is saved.
                    // If several entries are flagged, the last one in the array wins.
                    ishistoryopen = (int)jsondata["ishistory"] == 1 ? true : false;
                    ServerInfo serverinfo = new ServerInfo();
                    int serverid = (int)jsondata["serverid"];
                    serverinfo.ID = serverid;
                    serverinfo.name = (string)jsondata["name"];//服务器名称
                    serverinfo.mark = (string)jsondata["line"];//服务器标记
                    serverinfo.isrec = (int)jsondata["isrec"];//推荐
                    serverinfo.ishot = (int)jsondata["ishot"];//热门
                    serverinfo.startDate = (string)jsondata["startdate"];//开服时间
                    serverinfo.state = (NetState)(int)jsondata["status"];//服务器状态
                    if (ishistoryopen)
                    {
                        LastServer = serverinfo;
                        servers[serverid] = serverinfo;
                    }
                    else
                    {
                        servers[serverid] = serverinfo;
                    }
                }
                // Runs only when no history entry and no earlier read chose a server. Closed and
                // opening-soon servers are skipped, and the first recommended one in enumeration
                // order is kept. Failing that, the last open one seen is kept. For example, A
                // (Normal, isrec 0) then B (Full, isrec 1) gives A, then B and stops. If every
                // server is skipped, lastServer stays null.
                if (lastServer == null)
                {
                    foreach (KeyValuePair<int, ServerInfo> item in servers)
                    {
                        if (item.Value.state == NetState.CloseServer || item.Value.state == NetState.OpeningSoon) { continue; }
                        if (item.Value.isrec == 1)
                        {
                            LastServer = item.Value;
                            break;
                        }
                        else
                            LastServer = item.Value;
                    }
                }
                return true;
            }
            else
            {
                Main.LogError("Unknown Error: {0}", serverbackdata);
                return false;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("System.Exception : " + e);
        }
        return true;
    }

    /// <summary>
    /// Joins the parameters into a body such as {gameid:105, token:t} → "gameid=105&amp;token=t",
    /// then POSTs it as a UTF-8 form with the 8-second timeout and returns the whole reply text.
    /// Any exception returns an empty string, and a timeout also shows tip 37028.
    /// </summary>
    public string SendRequestNoAES(Requestparameter parameters)
    {
        float time = Time.realtimeSinceStartup;
        try
        {
            string mergestr = string.Empty;
            foreach (KeyValuePair<string, string> item in parameters.parmeterDic)
            {
                mergestr += item.Key.ToString() + "=" + item.Value + "&";
            }
            Main.Log("SendRequestStr1 : " + string.Join(",", new List<string>(parameters.parmeterDic.Keys).ToArray()));
            // Drops the trailing '&'. With no parameters the string is empty, Remove(-1) throws,
            // and the method returns an empty string.
            mergestr = mergestr.Remove(mergestr.Length - 1);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(parameters.url);
            string strResult = string.Empty;
            Encoding encoding = Encoding.UTF8;
            byte[] bs = encoding.GetBytes(mergestr);
            request.Method = "POST";
            request.Timeout = kPostTimeoutTime;
            request.ContentType = "application/x-www-form-urlencoded";
            // The declared length must match the bytes written, and it has to be set before
            // GetRequestStream opens the body stream.
            request.ContentLength = bs.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(bs, 0, bs.Length);
                requestStream.Close();
            }
            using (HttpWebResponse respone = (HttpWebResponse)request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(respone.GetResponseStream()))
                {
                    strResult = sr.ReadToEnd().ToString();
                    sr.Close();
                    respone.Close();
                    return strResult;
                }
            }
        }
        catch (WebException e)
        {
            if (e.Status == WebExceptionStatus.Timeout)
            {
                UITipManager.Instance().ShowTip(37028, null, null, null, null,3f);
            }
            Main.LogException(e);
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
        Main.Log("Fail to GetResponse.Span Time : {0}", Time.realtimeSinceStartup - time);
        return string.Empty;
    }

    /// <summary>
    /// Overload taking six explicit key/value pairs. The body is all six joined in argument order,
    /// for example "a=1&amp;b=2&amp;c=3&amp;d=4&amp;e=5&amp;f=6", and it is posted like the other
    /// overload, with the same empty-string result on failure.
    /// </summary>
    public string SendRequestNoAES(string appID, string appKey, string url, string strKeyA, string strValueA, string strKeyB, string strValueB, string strKeyC, string strValueC, string strKeyD, string strValueD, string strKeyE, string strValueE, string strKeyF, string strValueF)
    {
        float time = Time.realtimeSinceStartup;
        try
        {
            //参与签名
            string strSignCutA = strKeyA + "=" + strValueA + "&" + strKeyB + "=" + strValueB + "&" + strKeyC + "=" + strValueC + "&" + strKeyD + "=" + strValueD + "&" + strKeyE + "=" + strValueE + "&" + strKeyF + "=" + strValueF;
            string CpSign = strSignCutA;
            string strURL = strKeyA + "=" + strValueA + "&" + strKeyB + "=" + strValueB + "&" + strKeyC + "=" + strValueC + "&sign=" + CpSign;

            string mergestr = strSignCutA;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            string strResult = string.Empty;
            Encoding encoding = Encoding.UTF8;
            byte[] bs = encoding.GetBytes(mergestr);
            request.Method = "POST";
            request.Timeout = kPostTimeoutTime;
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bs.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(bs, 0, bs.Length);
                requestStream.Close();
            }
            using (HttpWebResponse respone = (HttpWebResponse)request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(respone.GetResponseStream()))
                {
                    strResult = sr.ReadToEnd().ToString();
                    sr.Close();
                    respone.Close();
                    return strResult;
                }
            }
        }
        catch (WebException e)
        {
            if (e.Status == WebExceptionStatus.Timeout)
            {
                UITipManager.Instance().ShowTip(37028, null, null, null, null,3f);
            }
            Main.LogException(e);
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
        Main.Log("Fail to GetResponse.Span Time : {0}", Time.realtimeSinceStartup - time);
        return string.Empty;
    }

    /// <summary>
    /// 取得资源服务器信息
    /// </summary>
    /// <returns></returns>
    public ServerInfo GetServerResourceInfo()
    {
        // Needs lastServer already chosen. With the plugin disabled, only resServerIP is cleared.
        // Otherwise the server ID is posted, and "ipaddress" is split into zoneName and port, with
        // "resaddress" stored as resServerIP. The method returns null on an empty reply,
        // lastServer on a bad address or a non-1 code, and a fresh ServerInfo on an exception.
        try
        {
            if (!PlatformPlugin.IsEnable)
            {
                lastServer.resServerIP = string.Empty;
            }
            else
            {
                Requestparameter requestpar = new Requestparameter();
                requestpar.appId = appID;
                requestpar.appKey = appKey;
                requestpar.url = urlAddress.Trim();
                requestpar.parmeterDic.Add("gameid", gameId);
                requestpar.parmeterDic.Add("serverid", lastServer.ID.ToString());
                requestpar.parmeterDic.Add("token", PlatformPlugin.Instance.Account.token);
                requestpar.parmeterDic.Add("platformid", platformid);
                requestpar.parmeterDic.Add("userid", PlatformPlugin.Instance.Account.ID);
                requestpar.parmeterDic.Add("debug", PlatformPlugin.Instance.debugMode.ToString());
                requestpar.parmeterDic.Add("version", PlatformPlugin.Instance.version.ToString());
                string strJson = SendRequestNoAES(requestpar);
                Debug.Log(strJson);
                if (string.IsNullOrEmpty(strJson))
                {
                    UITipManager.Instance().ShowTip(37118, null, null, null, null,3f);
                    return null;
                }
                JsonData serverbackdata = JsonMapper.ToObject(strJson);
                if ((int)serverbackdata["code"] == 1)
                {
                    string address = serverbackdata["result"]["ipaddress"].ToString();
                    // The address must be exactly "host:port", for example "zone:7001" gives
                    // zoneName "zone" and port 7001. Any value with more or fewer than one colon
                    // is rejected, leaving the earlier values in place.
                    string[] strOutput = address.Split(':');
                    if (strOutput.Length != 2)
                    {
                        Main.LogError("server[{0}]'s zone name is invalid");
                        return lastServer;
                    }
                    lastServer.zoneName = strOutput[0];
                    // A port part that is not a number makes int.Parse throw, which lands in the
                    // catch and returns an empty ServerInfo.
                    lastServer.port = int.Parse(strOutput[1]);
                    lastServer.resServerIP = serverbackdata["result"]["resaddress"].ToString();
                }
            }
            return lastServer;
        }
        catch (Exception e)
        {
            Main.LogException(e);
            return new ServerInfo();
        }
    }

    #endregion

    #region Data Flow

    /// <summary>
    /// The single connection shared by all instances. Null means no connection, and IsConneted and
    /// the send methods test exactly that.
    /// </summary>
    static AsyncUnitySocketClient asyncUnitySocketClient_;
    public AsyncUnitySocketClient AsyncSocketClient
    {
        get
        {
            return asyncUnitySocketClient_;
        }
    }

    #endregion

    #region Message
    /// <summary>
    /// Filled once by InitErrorTable in Init and read by the socket error handler that Connect
    /// attaches.
    /// </summary>
    readonly Dictionary<SocketError, string> errorStrTab = new Dictionary<SocketError, string>();

    void OnApplicationQuit()
    {
        Disconnect();
    }
    /// <summary>
    /// Decoders are registered in Awake so they exist before any socket data can arrive.
    /// </summary>
    void Awake()
    {
        InitDispatchData();
    }
    protected override void Init()
    {
        InitErrorTable();
        // The module 25, command 1 handler is registered with timeout -1, so Handle.Do keeps it
        // after each call. It runs OnDisconnect, which already closes the client, so the following
        // Disconnect finds nothing left to close.
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(25, 1, comm =>
        {
            OnDisconnect(comm);
            Debug.LogWarning("On Server disconnect");
            Disconnect();
        }, -1);
        // The platform ID is read only when the plugin is enabled, so in local mode platformid
        // stays empty.
        if (!PlatformPlugin.IsEnable)
        {
            return;
        }
        platformid = PlatformPlugin.Instance.platformID.ToString();
    }

    /// <summary>
    /// Clears every reply handler, every send cooldown and every pending Invoke, including the
    /// keep-alive timer. The socket itself is left open.
    /// </summary>
    public void UnInit()
    {
        Handle.Clear();
        MessageCD.CleanUp();
        CancelInvoke();
    }

    public void OnEnterGame()
    {
        if (onEnterGame != null)
        {
            onEnterGame();
        }
    }
    /// <summary>
    /// Seconds a registered request waits before its onTimeOut receives WaitBack; only timeouts
    /// longer than this get that call.
    /// </summary>
    private static readonly int StartShowWaitTime = 3;

    void FixedUpdate()
    {
        // Runs on Unity's main thread, so the connect result written by the socket callback is
        // delivered here. Queued messages are then drained and dispatched. An exception from a
        // handler ends draining for this tick, and the remaining messages wait for the next one.
        try
        {
            if (connectResult != Result.None)
            {
                onConnect(connectResult == Result.ConnectOK);
                connectResult = Result.None;
            }

            while (asyncUnitySocketClient_ != null && asyncUnitySocketClient_.Message.Count > 0)
            {
                // The head's ModuleID and CommandId form the same key that the send methods
                // registered the reply handler under.
                var data = (ProtobufCommand)asyncUnitySocketClient_.Message.Dequeue();
                var head = data.MessageHead;
                Handle.Do((CmdRootType)head.ModuleID, (CmdMainType)head.CommandId, data);
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    void OnDestroy()
    {
        Debug.LogWarning("On Destroy disconnect");
        Disconnect();
    }

    /// <summary>
    /// Does nothing without a client. Otherwise the client is closed first. A zero reason_code
    /// shows a generic tip. A nonzero code is looked up in the Prompt table: no prompt ID above 0
    /// means an immediate relogin, and a valid one shows the tip with relogin on its button. A
    /// command without a payload relogs at once.
    /// </summary>
    public void OnDisconnect(ProtobufCommand comm)
    {
        if (asyncUnitySocketClient_ != null)
        {
            Disconnect();
            if (comm != null && comm.Object != null)
            {
                var msg = (HeroEraProto.DisconnectNotify)comm.Object;
                if (msg.reason_code == 0)
                {
                    Main.LogError("Disconnect ErrorCode : {0}", msg.reason_code);
                    UITipManager.Instance().ShowTip(37075, null, null, null, null,3f);
                }
                else
                {
                    var promptid = Config.instance.GetColumn<int>(Config.Table.Prompt, msg.reason_code, PID.ID, 0);
                    if(promptid <= 0)
                    {
                        Debug.LogError(string.Format("Disconnect ErrorCode : {0}, Can't find the prompt.", msg.reason_code));
                        Main.ReLogin();
                        return;
                    }
                    UITipManager.Instance().ShowTip(msg.reason_code, ButtonDelegate=>Main.ReLogin());
                }
            }
            else
            {
                Main.ReLogin();
            }
        }
    }
    #endregion

    public Action onEnterGame;

    #region 网络数据传递

    /// <summary>
    /// Stored by Connect and called from FixedUpdate with true or false once connectResult is set.
    /// </summary>
    private Action<bool> onConnect;
    /// <summary>
    /// Written by the connect callback and read in FixedUpdate. None means no result is waiting,
    /// and FixedUpdate resets it to None after reporting.
    /// </summary>
    private Result connectResult;
    public static Action<MsgState> OnMsgState;
    private static UITipDialog.ButtonDelegate beb;

    /// <summary>
    /// Maps each module ID to its decoder in the package handler singleton; a new module needs its
    /// decoder added here to be decoded.
    /// </summary>
    void InitDispatchData()
    {
        GoogleProtobufNetPackageHandler temp = GoogleProtobufNetPackageHandler.GetInstance();
        temp.Add((ushort)CmdRootType.CMD_LOGIN, new CProtoBufferDecode_Login());    //登录
        temp.Add((ushort)CmdRootType.CMD_LEAGUE, new CProtoBufferDecode_League());     //联盟
        temp.Add((ushort)CmdRootType.CMD_BEAUTY, new CProtoBufferDecode_Beauty());     //美女
        temp.Add((ushort)CmdRootType.CMD_TIPS, new CProtoBufferDecode_Tips());       //Tips
        temp.Add((ushort)CmdRootType.CMD_HERO, new CProtoBufferDecode_Hero());       //Hero
        temp.Add((ushort)CmdRootType.CMD_HEROFORMATION, new CProtoBufferDecode_Formations());   //阵型
        temp.Add((ushort)CmdRootType.CMD_DUNGEON, new CProtoBufferDecode_Bungeon()); //副本
        temp.Add((ushort)CmdRootType.CMD_BAG, new CProtoBufferDecode_Bag());    //背包
        temp.Add((ushort)CmdRootType.CMD_BATTLE, new CProtoBufferDecode_Battle());   //战斗
        temp.Add((ushort)CmdRootType.CMD_FRIEND, new CProtoBufferDecode_Friend());   //好友

        temp.Add((ushort)CmdRootType.CMD_MAIL, new CProtoBufferDecode_Mail());   //邮件
        temp.Add((ushort)CmdRootType.CMD_CHAT, new CProtoBufferDecode_Chat());   //聊天
        temp.Add((ushort)CmdRootType.CMD_MAINSYSTEM, new CProtoBufferDecode_MainSystem());  //主系统
        temp.Add((ushort)CmdRootType.CMD_TASK, new CProtoBufferDecode_Task());   //任务
        temp.Add((ushort)CmdRootType.CMD_TOP, new CProtoBufferDecode_Top());   //排行
        temp.Add((ushort)CmdRootType.CMD_SHOP, new CProtoBufferDecode_Shop());   //商店
        temp.Add((ushort)CmdRootType.CMD_CD, new CProtoBufferDecode_CD());    //cd
        temp.Add((ushort)CmdRootType.CMD_ACTIVE, new CProtoBufferDecode_Active()); // 活动
        temp.Add((ushort)CmdRootType.CMD_DISCONNECT, new CProtoBufferDecode_Disconnect());
        temp.Add((ushort)CmdRootType.CMD_PVP, new CProtoBufferDecode_PVP());//pvp
        temp.Add((ushort)CmdRootType.CMD_NOBILITY, new CProtoBufferDecode_Nobility());//爵位网络消息码

        temp.Add((ushort)CmdRootType.CMD_EXT_ACTIVITY, new CProtoBufferDecode_Activity());   //活动

        temp.Add((ushort)CmdRootType.CMD_INVEST, new CProtoBufferDecode_Invest());
    }

    /// <summary>
    /// Casts the raw numbers to enums and stores the handler. A timeout of -1 keeps the handler
    /// after its first reply, and any other value makes it one-shot.
    /// </summary>
    public void RegistMessageEventHandle(ushort msgType, ushort msgID, MsgHandle handle, float timeOut = -1, Action<MsgState> onTimeOut = null)
    {
        Handle.AddHandle((CmdRootType)msgType, (CmdMainType)msgID, handle, timeOut, onTimeOut);
    }

    public void UnRegistMsgHandle(CmdRootType usProModuleID, CmdMainType usProComID)
    {
        Handle.RemoveHandle(usProModuleID, usProComID);
    }

    /// <summary>
    /// Closes any old client before creating a new one, so only one connection exists at a time. A
    /// literal IP is used directly, and otherwise a blocking DNS lookup takes the first address. An
    /// exception, such as a failed lookup, is only logged, and onConnect is then never called.
    /// </summary>
    public void Connect(string ip, int port, Action<bool> onConnect)
    {
        try
        {
            connectResult = Result.None;
            Debug.LogWarning("On Connect ----- Disconnect");
            Disconnect();
            asyncUnitySocketClient_ = new AsyncUnitySocketClient();
            // Only logs the error with its text from errorStrTab, using "undefined error." when
            // the code has no entry; it does not close the client.
            asyncUnitySocketClient_.SocketErrorOccured += (sender, eventArgs) =>
            {
                string errorString;
                if (!errorStrTab.TryGetValue(eventArgs.SocketError, out errorString))
                {
                    errorString = "undefined error.";
                }
                Main.Log("Sock disconnected: Error Code : {0}, Message : {1}", eventArgs.SocketError, errorString);
            };
            asyncUnitySocketClient_.OnSendCompleted += OnSendCompleted;
            this.onConnect = onConnect;
            IPAddress ipaddress;
            if (IPAddress.TryParse(ip, out ipaddress))
            {
                // The result is stored rather than passed to onConnect here, so the caller's
                // callback runs on the main thread in FixedUpdate.
                asyncUnitySocketClient_.Connect(ipaddress, port, connected =>
                {
                    Main.Log(string.Format("connect server:{0}, port:{1} {2}!", ip, port, connected ? "OK" : "Failed"));
                    connectResult = connected ? Result.ConnectOK : Result.ConnectFail;
                });
            }
            else
            {
                var ipHost = Dns.GetHostEntry(ip);
                asyncUnitySocketClient_.Connect(ipHost.AddressList[0], port, connected =>
                {
                    Main.Log(string.Format("connect server:{0}, port:{1} {2}!", ip, port, connected ? "OK" : "Failed"));
                    connectResult = connected ? Result.ConnectOK : Result.ConnectFail;
                });
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// 跨域验证
    /// </summary>
    protected bool Crossdomain(string serverIp)
    {
        // Only the Windows web player fetches a socket policy, from port 843 with a 2000 ms
        // timeout. Every other platform returns true at once.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            bool ret = Security.PrefetchSocketPolicy(Dns.GetHostAddresses(serverIp)[0].ToString(), 843, 2000);
            if (!ret)
            {
                return false;
            }
        }
        return true;
    }

    //protobuf
    public void SendMessage<T>(T message, ushort msgType, ushort msgID, MsgHandle callback = null, CmdMainType retMsgType = CmdMainType.CMD_NONE, float timeOut = 0, Action<MsgState> onTimeOut = null)
    {
        // The reply handler is registered before the cooldown check and the send, so a fast reply
        // finds it. The handler is kept even when the cooldown suppresses this send. The reply
        // command defaults to the request ID. The default timeOut of 0 starts no timer but still
        // makes the handler one-shot. Each real send also restarts the keep-alive timer.
        try
        {
            if (IsConneted)
            {
                // 寄出请求消息的同时，就应该添加到返回消息的回调中去。这样能使代码显示地保持良好的对应关系。
                if (callback != null)
                {
                    if (retMsgType == CmdMainType.CMD_NONE)
                    {
                        retMsgType = (CmdMainType)msgID;
                    }
                    RegistMessageEventHandle(msgType, (ushort)retMsgType, callback, timeOut, onTimeOut);
                    if (onTimeOut != null)
                    {
                        onTimeOut(MsgState.Send);
                    }
                }

                if (MessageCD.IsInCDTime((CmdRootType)msgType, (CmdMainType)msgID, 1.5f))
                {
                    return;
                }
                Main.Log("<color=yellow>Send Msg:{0}---{1}. Print Time : {2}</color>", (CmdRootType)msgType, (int)msgID, DateTime.Now);
                KeepAliveScheduler();
                asyncUnitySocketClient_.SendObject(message, msgType, msgID);
            }
            else
            {
                Utils.DefaultTimeout(MsgState.HeartbeatOver);
                Debug.LogError(string.Format("Network is disconnect. while sending message : CmdRootType : {0} - {1}", (CmdRootType)msgType, (int)msgID));
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    //PBClient
    public void SendMessage(ushort msgType, ushort msgID, MsgHandle callback = null, CmdMainType retMsgType = CmdMainType.CMD_NONE, float timeOut = 10, Action<MsgState> onTimeOut = null)
    {
        // Same flow as the generic overload but sends only the header with no body, and the
        // default timeout is 10 seconds, so a handler given an onTimeOut gets WaitBack at 3 s and
        // TimeOut at 10 s.
        try
        {
            if (IsConneted)
            {
                // 寄出请求消息的同时，就应该添加到返回消息的回调中去。这样能使代码显示地保持良好的对应关系。

                if (callback != null)
                {
                    if (retMsgType == CmdMainType.CMD_NONE)
                    {
                        retMsgType = (CmdMainType)msgID;
                    }
                    RegistMessageEventHandle(msgType, (ushort)retMsgType, callback, timeOut, onTimeOut);
                    if (onTimeOut != null)
                    {
                        onTimeOut(MsgState.Send);
                    }
                }

                if (MessageCD.IsInCDTime((CmdRootType)msgType, (CmdMainType)msgID, 1.5f))
                {
                    return;
                }
                Main.Log("<color=yellow>Send Msg:{0}---{1}. Print Time : {2}</color>", (CmdRootType)msgType, (int)msgID, DateTime.Now);
                KeepAliveScheduler();
                asyncUnitySocketClient_.SendObject(msgType, msgID);
            }
            else
            {
                Utils.DefaultTimeout(MsgState.HeartbeatOver);
                Debug.LogError(string.Format("Network is disconnect. while sending message : CmdRootType : {0} - {1}", (CmdRootType)msgType, (int)msgID));
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Returns true only when a message was actually sent. IDs at or below CMD_NONE are refused,
    /// the caller sets the cooldown length, and handler timeouts report to Utils.DefaultTimeout.
    /// </summary>
    public bool SendMessageWithCD(CmdRootType msgType, CmdMainType msgID, float cdTime, MsgHandle handler = null, CmdMainType retMsgType = CmdMainType.CMD_NONE, float timeoutTime = 10)
    {
        try
        {
            if (IsConneted)
            {
                if (msgType <= CmdRootType.CMD_NONE || msgID <= CmdMainType.CMD_NONE)
                {
                    return false;
                }

                if (handler != null)
                {
                    if (retMsgType == CmdMainType.CMD_NONE)
                    {
                        retMsgType = msgID;
                    }
                    RegistMessageEventHandle((ushort)msgType, (ushort)retMsgType, handler, timeoutTime, Utils.DefaultTimeout);
                }

                if (MessageCD.IsInCDTime(msgType, msgID, cdTime))
                {
                    return false;
                }
                Main.Log("<color=yellow>Send Msg:{0}---{1}. Print Time : {2}</color>", msgType, (int)msgID, System.DateTime.Now);
                KeepAliveScheduler();
                asyncUnitySocketClient_.SendObject((ushort)msgType, (ushort)msgID);
                return true;
            }
            else
            {
                Utils.DefaultTimeout(MsgState.HeartbeatOver);
                Debug.LogError(string.Format("Network is disconnect. while sending message : CmdRootType : {0} - {1}", msgType, (int)msgID));
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        return false;
    }

    /// <summary>
    /// Same rules as the header-only overload, with a message body and a default cooldown of 1.5
    /// seconds.
    /// </summary>
    public bool SendMessageWithCD<T>(T message, CmdRootType msgType, CmdMainType msgID, float cdTime = 1.5f, MsgHandle handler = null, CmdMainType retMsgType = CmdMainType.CMD_NONE, float timeoutTime = 10)
    {
        try
        {
            if (IsConneted)
            {
                if (msgType <= CmdRootType.CMD_NONE || msgID <= CmdMainType.CMD_NONE)
                {
                    return false;
                }

                if (handler != null)
                {
                    if (retMsgType == CmdMainType.CMD_NONE)
                    {
                        retMsgType = msgID;
                    }
                    RegistMessageEventHandle((ushort)msgType, (ushort)retMsgType, handler, timeoutTime, Utils.DefaultTimeout);
                }

                if (MessageCD.IsInCDTime(msgType, msgID, cdTime))
                {
                    return false;
                }
                Main.Log("<color=yellow>Send Msg:{0}---{1}. Print Time : {2}</color>", msgType, (int)msgID, System.DateTime.Now);
                KeepAliveScheduler();
                asyncUnitySocketClient_.SendObject(message, (ushort)msgType, (ushort)msgID);
                return true;
            }
            else
            {
                Utils.DefaultTimeout(MsgState.HeartbeatOver);
                Debug.LogError(string.Format("Network is disconnect. while sending message : CmdRootType : {0} - {1}", msgType, (int)msgID));
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        return false;
    }
    /// <summary>
    /// Per-command send cooldown. Each entry keeps the time of the last accepted send and the
    /// cooldown given then. For example, with cd 1.5, sends at 10.0, 11.0 and 11.6 are accepted,
    /// refused and accepted. A refused send does not move the timestamp.
    /// </summary>
    class MessageCD
    {
        public MessageCD()
        {
        }
        /// <summary>
        /// Static, so cooldowns are shared by every sender until CleanUp clears them.
        /// </summary>
        static Dictionary<int, MessageCD> msgCDs = new Dictionary<int, MessageCD>(100);

        private float Realtime;
        private float CD = 3f;

        public static bool IsInCDTime(CmdRootType r, CmdMainType m, float cd)
        {
            // The module fills the high 16 bits and the command the low 16. For example, module 3
            // and command 5 give 196613.
            int key = ((int)r << 16 | (int)m);
            MessageCD msgCD;
            if (msgCDs.TryGetValue(key, out msgCD))
            {
                // The window uses the cooldown stored at the last accepted send, not the cd passed
                // now; the new cd applies only from this send on.
                if (Time.realtimeSinceStartup - msgCD.Realtime <= msgCD.CD)
                {
                    Main.Log("CD 时间 {0}, 连续发送消息. CmdRootType {1}, CmdMainType {2}", msgCD.CD, r, (int)m);
                    return true;
                }
                else
                {
                    msgCD.Realtime = Time.realtimeSinceStartup;
                    msgCD.CD = cd;
                    return false;
                }
            }
            else
            {
                msgCD = new MessageCD();
                msgCD.Realtime = Time.realtimeSinceStartup;
                msgCD.CD = cd;
                msgCDs.Add(key, msgCD);
                return false;
            }
        }

        public static void CleanUp()
        {
            msgCDs.Clear();
        }
    }

    /// <summary>
    /// One reply registration per module/command key, kept in a static table, with an optional
    /// timer that reports through onTimeOut.
    /// </summary>
    class Handle
    {
        static Dictionary<int, Handle> handles = new Dictionary<int, Handle>();

        public static void ForeachHandlers(Action<CmdRootType, int, float, int> cb)
        {
            foreach (var hd in handles.Values)
            {
                cb(hd.msgType, (int)hd.msgID, hd.timeout, (int)hd.timerID);
            }
        }
        /// <summary>
        /// Keys with either part at or below CMD_NONE are ignored. For an existing key, the
        /// callback and onTimeOut are replaced, and the timeout changes only if the old or new
        /// value is non-positive. For example, old 10 and new 5 keep 10, while old -1 and new 10
        /// give 10. No new timer starts, and any earlier timer calls the onTimeOut stored when it
        /// fires.
        /// </summary>
        public static void AddHandle(CmdRootType msgType, CmdMainType msgID, MsgHandle handle, float timeOut = -1, Action<MsgState> onTimeOut = null)
        {
            if (msgType > CmdRootType.CMD_NONE && msgID > CmdMainType.CMD_NONE)
            {
                int key = ((int)msgType << 16 | (int)msgID);
                Handle hd;
                if (handles.TryGetValue(key, out hd))
                {
                    if (hd.timeout <= 0f || timeOut <= 0f)
                    {
                        hd.timeout = timeOut;
                    }
                    hd.onTimeOut = onTimeOut;
                    hd.cb = handle;
                }
                else
                {
                    handles[key] = new Handle(msgType, msgID, handle, timeOut, onTimeOut);
                }
            }
        }
        public static void Clear()
        {
            handles.Clear();
        }
        /// <summary>
        /// onTimeOut is cleared before removal so that a pending timer, which checks it, does
        /// nothing when it fires.
        /// </summary>
        public static void RemoveHandle(CmdRootType msgType, CmdMainType msgID)
        {
            int key = ((int)msgType << 16 | (int)msgID);
            if (!handles.ContainsKey(key))
            {
                return;
            }
            handles[key].onTimeOut = null;
            handles.Remove(key);
        }

        MsgHandle cb;
        CmdMainType msgID;
        CmdRootType msgType;
        float timeout;
        Action<MsgState> onTimeOut;
        /// <summary>
        /// Set from Utils.DelayCallRealTime for the timeout timer and reset to 0 when that timer
        /// fires.
        /// </summary>
        uint timerID;

        /// <summary>
        /// Timers start only when a callback, a positive timeout and onTimeOut are all present. For
        /// example, with a timeout of 10, WaitBack comes at 3 s and TimeOut at 10 s, followed by
        /// removal. A reply that clears onTimeOut first silences both.
        /// </summary>
        public Handle(CmdRootType MsgType, CmdMainType MsgID, MsgHandle Callback, float Timeout, Action<MsgState> onTimeOutCB)
        {
            msgType = MsgType;
            msgID = MsgID;
            timeout = Timeout;
            onTimeOut = onTimeOutCB;
            cb = Callback;
            if (cb != null && timeout > 0 && onTimeOut != null)
            {
                if (timeout > StartShowWaitTime)
                {
                    Utils.DelayCallRealTime(StartShowWaitTime, () =>
                    {
                        if (onTimeOut != null)
                        {
                            onTimeOut(MsgState.WaitBack);
                        }
                    });
                }
                timerID = Utils.DelayCallRealTime(timeout, () =>
                {
                    timerID = 0;
                    if (onTimeOut != null)
                    {
                        Debug.LogError(string.Format("TimeOut. Header: {0}. MsgID {1}", MsgType, (int)MsgID));
                        onTimeOut(MsgState.TimeOut);
                        RemoveHandle(msgType, msgID);
                    }

                }
                );
            }
        }
        void OnTimeOut()
        {
            if (cb != null)
            {
                Debug.LogError(string.Format("TimeOut. Header: {0}. MsgID {1}", msgType, (int)msgID));
                cb = null;
            }
        }

        /// <summary>
        /// Reports Back and then runs the callback. Unless the timeout is exactly -1, the entry is
        /// removed and its fields cleared before the callback runs, which lets the callback
        /// register the same key again. An entry whose callback is null is skipped silently, and a
        /// missing key only logs a warning.
        /// </summary>
        public static void Do(CmdRootType msgType, CmdMainType msgID, ProtobufCommand data)
        {
            int key = ((int)msgType << 16 | (int)msgID);
            Handle hd;
            if (handles.TryGetValue(key, out hd))
            {
                if (hd.cb != null)
                {
                    Main.Log("<color=magenta>Return Msg:{0}---{1}. Print Time : {2}</color>", msgType, (int)msgID, System.DateTime.Now);
                    if (hd.onTimeOut != null)
                    {
                        hd.onTimeOut(MsgState.Back);
                    }
                    // The callback is copied first because the fields are nulled before it is
                    // invoked.
                    var cb = hd.cb;
                    if (hd.timeout != -1)
                    {
                        //  这里就是用来判断是否还要继续对这个一样的消息进行筛选处理
                        instance.UnRegistMsgHandle(msgType, msgID);
                        hd.cb = null;
                        hd.onTimeOut = null;
                    }
                    cb(data);
                }
            }
            else
            {
                Main.LogWarning(string.Format("msg:{0}.{1} has no hande!", msgType, msgID));
            }
        }
    }

    /// <summary>
    /// Hand-off value between the socket's connect callback and FixedUpdate.
    /// </summary>
    public enum Result
    {
        None,
        ConnectOK,
        ConnectFail,
    }

    void OnSendCompleted(SocketAsyncEventArgs e)
    {
    }
    #endregion

    /// <summary>
    /// Disposes and drops the client, so IsConneted turns false. A second call does nothing.
    /// Handlers and cooldowns are left untouched.
    /// </summary>
    public void Disconnect()
    {
        if (asyncUnitySocketClient_ != null)
        {
            Debug.LogWarning("Why disconnect");
            asyncUnitySocketClient_.Dispose();
            asyncUnitySocketClient_ = null;
        }
    }

    /// <summary>
    /// Gives a readable message for each SocketError code, used only in the error log line written
    /// by the handler that Connect attaches.
    /// </summary>
    private void InitErrorTable()
    {
        errorStrTab[SocketError.AccessDenied] = "已试图通过被其访问权限禁止的方式访问 Socket。";
        errorStrTab[SocketError.AddressAlreadyInUse] = "通常，只允许使用地址一次。";
        errorStrTab[SocketError.AddressFamilyNotSupported] = "不支持指定的地址族。 如果指定了 IPv6 地址族而未在本地计算机上安装 IPv6 堆栈，则会返回此错误。 如果指定了 IPv4地址族而未在本地计算机上安装 IPv4 堆栈，则会返回此错误。";
        errorStrTab[SocketError.AddressNotAvailable] = "选定的 IP 地址在此上下文中无效。";
        errorStrTab[SocketError.AlreadyInProgress] = "非阻止性 Socket 已有一个操作正在进行中。";
        errorStrTab[SocketError.ConnectionAborted] = "此连接由 .NET Framework 或基础套接字提供程序中止。";
        errorStrTab[SocketError.ConnectionRefused] = "远程主机正在主动拒绝连接。";
        errorStrTab[SocketError.ConnectionReset] = "此连接由远程对等计算机重置。";
        errorStrTab[SocketError.DestinationAddressRequired] = "在对 Socket 的操作中省略了必需的地址。";
        errorStrTab[SocketError.Disconnecting] = "正常关机正在进行中。";
        errorStrTab[SocketError.Fault] = "基础套接字提供程序检测到无效的指针地址。";
        errorStrTab[SocketError.HostDown] = "由于远程主机被关闭，操作失败。";
        errorStrTab[SocketError.HostNotFound] = "无法识别这种主机。 该名称不是正式的主机名或别名。";
        errorStrTab[SocketError.HostUnreachable] = "没有到指定主机的网络路由。";
        errorStrTab[SocketError.InProgress] = "阻止操作正在进行中。";
        errorStrTab[SocketError.Interrupted] = "已取消阻止 Socket 调用的操作。";
        errorStrTab[SocketError.InvalidArgument] = "给 Socket 成员提供了一个无效参数。";
        errorStrTab[SocketError.IOPending] = "应用程序已启动一个无法立即完成的重叠操作。";
        errorStrTab[SocketError.IsConnected] = " Socket 已连接。";
        errorStrTab[SocketError.MessageSize] = "数据报太长。";
        errorStrTab[SocketError.NetworkDown] = "网络不可用。";
        errorStrTab[SocketError.NetworkReset] = "应用程序尝试在已超时的连接上设置 KeepAlive。";
        errorStrTab[SocketError.NetworkUnreachable] = "不存在到远程主机的路由。";
        errorStrTab[SocketError.NoBufferSpaceAvailable] = "没有可用于 Socket 操作的可用缓冲区空间。";
        errorStrTab[SocketError.NoData] = "在名称服务器上找不到请求的名称或 IP 地址。";
        errorStrTab[SocketError.NoRecovery] = "错误不可恢复或找不到请求的数据库。";
        errorStrTab[SocketError.NotConnected] = "应用程序试图发送或接收数据，但是 Socket 未连接。";
        errorStrTab[SocketError.NotInitialized] = "尚未初始化基础套接字提供程序。";
        errorStrTab[SocketError.NotSocket] = "对非套接字尝试 Socket 操作。";
        errorStrTab[SocketError.OperationAborted] = "由于 Socket 已关闭，重叠的操作被中止。";
        errorStrTab[SocketError.OperationNotSupported] = "协议族不支持地址族。";
        errorStrTab[SocketError.ProcessLimit] = "正在使用基础套接字提供程序的进程过多。";
        errorStrTab[SocketError.ProtocolFamilyNotSupported] = "未实现或未配置协议族。";
        errorStrTab[SocketError.ProtocolNotSupported] = "未实现或未配置协议。";
        errorStrTab[SocketError.ProtocolOption] = "对 Socket 使用了未知、无效或不受支持的选项或级别。";
        errorStrTab[SocketError.ProtocolType] = "此 Socket 的协议类型不正确。";
        errorStrTab[SocketError.Shutdown] = "发送或接收数据的请求未得到允许，因为 Socket 已被关闭。";
        errorStrTab[SocketError.SocketError] = "发生了未指定的 Socket 错误。";
        errorStrTab[SocketError.SocketNotSupported] = "在此地址族中不存在对指定的套接字类型的支持。";
        errorStrTab[SocketError.Success] = " Socket 操作成功。";
        errorStrTab[SocketError.SystemNotReady] = "网络子系统不可用。";
        errorStrTab[SocketError.TimedOut] = "连接尝试超时，或者连接的主机没有响应。";
        errorStrTab[SocketError.TooManyOpenSockets] = "基础套接字提供程序中打开的套接字太多。";
        errorStrTab[SocketError.TryAgain] = "无法解析主机名。 请稍后重试。";
        errorStrTab[SocketError.TypeNotFound] = "未找到指定的类。";
        errorStrTab[SocketError.VersionNotSupported] = "基础套接字提供程序的版本超出范围。";
        errorStrTab[SocketError.WouldBlock] = "对非阻止性套接字的操作不能立即完成。";
    }

    /// <summary>
    /// Builds a command with the given head and payload and dispatches it straight through
    /// Handle.Do, bypassing the socket and the FixedUpdate queue, so one-shot handlers are consumed
    /// as with a real reply.
    /// </summary>
    public void SimulateServerTestMessage(CmdRootType type, CmdMainType msgID, object obj = null)
    {
        ProtobufCommand comm = new ProtobufCommand();

        comm.MessageHead = new MessageHead((ushort)type, (ushort)msgID);
        comm.Object = obj;
        var head = comm.MessageHead;

        Handle.Do((CmdRootType)head.ModuleID, (CmdMainType)head.CommandId, comm);
    }

    /// <summary>
    /// True as soon as a client object exists, even before its connection finishes;
    /// HasSuccessToSend also requires the client's isConnected flag.
    /// </summary>
    public bool IsConneted { get { return asyncUnitySocketClient_ != null; } }

    public bool HasSuccessToSend { get { return asyncUnitySocketClient_ != null && asyncUnitySocketClient_.isConnected; } }
}
