/*
 * Drives the login and server-selection window, from reading saved credentials through to opening
 * the main game UI or the role-creation scene. OnInit loads the account, finds the widgets,
 * registers the server-push handlers and shows the welcome-back tip, and OnOpen then calls DoOpen,
 * which fetches the server list and shows the entry panel. The enter button runs a chain of
 * callbacks: ConnectServer, OnConnect (version check), DoLogin, LoginHandle, ConnectedGameServer,
 * EnterGameServer and LoginGameServerHandle. Each step reports progress through SetState, which
 * shows or hides widgets according to the shared state field. A separate timer chain started by
 * UnAdultHandler shows play-time warnings and lowers the produce rate.
 */
using System;
using System.Net;
using System.Collections.Generic;
using UnityEngine;
using Sellelio.Unity.Net.Client;

public class UIServer : UIWin
{
    public	bool	IsShowFirstAnim	= true;
	UIInput         userName;
	UIInput         pwd;
    /// <summary>
    /// Working account data, taken from PlatformPlugin.Instance.Account in OnInit and then
    /// overwritten from PlayerPrefs or the input fields when the platform plugin is off.
    /// </summary>
    PlatformPlugin.AccountInfo account;
    UILabel         tip;
    /// <summary>
    /// Last value passed to SetState; RefreshTip reads it to pick between the entering-game text
    /// and the logging-in text.
    /// </summary>
    State           state;
    /// <summary>
    /// Grows by one per RefreshTip tick; only its value modulo 3 matters.
    /// </summary>
    int             dotCount;
	/// <summary>
	/// Holds the enter button under Bottom/enter, not the Center/Login input panel that InitLogin
	/// handles with a local variable.
	/// </summary>
	GameObject      login;
	GameObject      loginManage;
	UILabel			lblVersion;
    UILabel         comeBackLabel;
    GameObject      comeBackTip;
	Transform		enter;
    Transform       serverSelect;
	/// <summary>
	/// Set to null in special-server mode, which is why every use is guarded by a null check.
	/// </summary>
	Transform		all, last;

    UILabel         lblCurServer;

    List<GameObject> lastRowList = new List<GameObject>();
    List<GameObject> allRowList = new List<GameObject>();
    string name;
    string password;
    string sessionID;
	UISprite bkgEnter;
    bool isFirstLogin = false;

    public UIServer()
    {
    }

    /// <summary>
    /// Shows the user and password inputs, pre-filled from account, only when the platform plugin
    /// is off. With the plugin on, userName and pwd stay unassigned, and DoLogin uses that to
    /// decide where credentials come from.
    /// </summary>
    void InitLogin() 
    {
        try
        {
            var login = transform.FindChild("Center/Login");
            if (!PlatformPlugin.IsEnable)
            {
                login.gameObject.SetActive(true);
                userName = login.FindChild("user").GetComponent<UIInput>();
                userName.text = account.name;
                pwd = login.FindChild("pwd").GetComponent<UIInput>();
                pwd.text = account.pwd;
            }
            else
            {
                login.gameObject.SetActive(false);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Works only without the platform plugin. PlayerPrefs.GetString returns an empty string for a
    /// missing key, so on a first run the fields come back empty rather than null.
    /// </summary>
    void LoadAccount()
    {
        if (!PlatformPlugin.IsEnable)
        {
            account.ID = PlayerPrefs.GetString("ID");
            account.name = PlayerPrefs.GetString("name");
            account.pwd = PlayerPrefs.GetString("pwd");
        }
    }

    /// <summary>
    /// The name is stored in both modes, but the ID and password only without the plugin.
    /// LoginHandle calls this only after a successful login that returned a server IP.
    /// </summary>
    void SaveAccount() {
        if (!PlatformPlugin.IsEnable)
        {
            PlayerPrefs.SetString("ID", account.ID);
            PlayerPrefs.SetString("pwd", account.pwd);
        }
        PlayerPrefs.SetString("name", account.name);
    }
    /// <summary>
    /// Shows the tip when the working name equals the stored one. Without the plugin, LoadAccount
    /// has just copied the stored name into account, so the two match when this runs from OnInit.
    /// </summary>
    void WelcomeBack() {
        if (account.name == PlayerPrefs.GetString("name"))
        {
            NGUITools.SetActive(comeBackTip, true);
            comeBackLabel.text = "欢迎回来";
        }
        else {
            NGUITools.SetActive(comeBackTip, false);
        }
        
    }

    /// <summary>
    /// Builds the gateway login request. It reads the credentials from the inputs when InitLogin
    /// created them, otherwise it uses the account data with a fixed password.
    /// </summary>
    void DoLogin()
    {
        isFirstLogin = false;
        if (userName)
        {
            account.name = userName.text;
            account.pwd = pwd.text;
        }
        else
        {
            account.pwd = "2013";
        }
        HeroEraProto.UserLonginRequest request = new HeroEraProto.UserLonginRequest();
        request.password = account.pwd;
        request.user_name = account.name;
        
        // Platform mode sends the plugin's account ID, token and platform ID; otherwise these are
        // empty and a fixed platform ID is used.
        if (PlatformPlugin.IsEnable)
        {
            request.accountid = account.ID;
            request.token = account.token;
            request.plat_id = PlatformPlugin.Instance.platformID;
        }
        else
        {
            request.accountid = string.Empty;
            request.token = string.Empty;
			request.plat_id = 1004;
        }
		request.phone_ime = "Test";
		request.phone_memory = "Test";
		request.phone_os_ver = "Test";
		request.phone_brand = "Test";
		request.phone_brand_ver = "Test";
		request.chanal_id = GameCounter.Instance.Channel;

		// The reply is routed to LoginHandle. The 10-second timeout callback shows a tip and
		// resets the UI to LoginFailed so the user can retry.
		MonoSingleton<CNetworkManager>.instance.SendMessage<HeroEraProto.UserLonginRequest>(request, (ushort)MSGType.LOGIN, (ushort)LoginMsgID.LOGIN_GATE_C2S, new MsgHandle(LoginHandle), 
			default(cmd.CmdMainType), 10f, delegate (CNetworkManager.MsgState state) {
			if (state == CNetworkManager.MsgState.TimeOut) {
				UITipManager.Instance().ShowTip(27001);
				SetState(State.LoginFailed);
			}
		});
    }

    /// <summary>
    /// Registered in InitNetwork for the account-forbid push. It shows the forbid end time, and
    /// confirming the tip restarts the login through Main.ReLogin.
    /// </summary>
    void OnAccountDisabled(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        HeroEraProto.ForbidEndTime request = comm.Object as HeroEraProto.ForbidEndTime;
        if (request != null)
        {
            UITipManager.Instance().ShowTip(request.forbid_endtime, (b) => {
                Main.ReLogin();
            }, midStr: Config.instance.GetTextById(12103));
        }
    }

    /// <summary>
    /// Handles the gateway login reply. A null command counts as failure, and so does a zero return
    /// code without a server IP. Only a zero code with a server IP saves the account and moves on
    /// to the game server.
    /// </summary>
    public void LoginHandle(ProtobufCommand comm)
    {
        if (gameObject == null)
        {
            Debug.LogError("UIServer has been destroyed.");
            return;
        }

        if (comm == null)
        {
            UITipManager.Instance().ShowTip(27001);
            Main.LogError("LoginFail.");
            SetState(State.LoginFailed);
        }
        else
        {
            HeroEraProto.UserLonginReturn ret = (HeroEraProto.UserLonginReturn)comm.Object;
            Main.Log("LoginHandle returnLogin code:" + ret.retcode);
            if (ret.retcode == 0)
            {
                Main.Log("Login...");
				if (!string.IsNullOrEmpty (ret.server_ip)) {
					Umeng.Analytics.Event(GameCounter.LoginOK);
					// SaveAccount runs before account.name is replaced by ret.user_name, so the
					// stored name is the one typed in or supplied by the plugin.
					SaveAccount();
					ConnectedGameServer (ret);
				} else {
					UITipManager.Instance().ShowTip(4);
					SetState(State.LoginFailed);
				}
                account.name = ret.user_name;
            }
            else
            {
                Main.LogError("LoginFail. Retcode : " + ret.retcode);
                UITipManager.Instance().ShowTip(ret.retcode);
                SetState(State.LoginFailed);
            }
        }
    }

    /// <summary>
    /// Sets widget visibility for each step of the flow. It does nothing while the window is
    /// closed, so late network callbacks cannot touch a hidden window. The manage button is hidden
    /// on every call.
    /// </summary>
    void SetState(State state)
    {
        if (!IsOpen())
        {
            return;
        }
        NGUITools.SetActive(loginManage, false);
        this.state = state;
        switch (state)
        {
            case State.NotConnect:
                if (all)
                {
                    all.gameObject.SetActive(false);
                }
                if (last)
                {
                    last.gameObject.SetActive(false);
                }
                enter.gameObject.SetActive(true);
                if (PlatformPlugin.IsEnable && serverSelect)
                {
                    NGUITools.SetActive(serverSelect.gameObject, false);
                }
                CancelInvoke("RefreshTip");
                break;

            // Starts the one-second dot animation; NotConnect, Logined, LoginFailed and
            // EnterGameFailed cancel it.
            case State.Logining:
                tip.gameObject.SetActive(true);
                login.gameObject.SetActive(false);
                enter.gameObject.SetActive(false);
                if (serverSelect)
                {
                    serverSelect.gameObject.SetActive(false);
                }
                InvokeRepeating("RefreshTip", 0f, 1f);
                break;

            case State.Logined:
                tip.gameObject.SetActive(true);
                login.gameObject.SetActive(true);
                enter.gameObject.SetActive(true);
                if (serverSelect)
                {
                    NGUITools.SetActive(serverSelect.gameObject, true);
                }
                
                CancelInvoke("RefreshTip");
                break;

            case State.LoginFailed:
                tip.gameObject.SetActive(false);
                login.gameObject.SetActive(true);
                enter.gameObject.SetActive(true);
                if (serverSelect)
                {
                    NGUITools.SetActive(serverSelect.gameObject, true);
                }
                CancelInvoke("RefreshTip");
                break;

            // Leaves the RefreshTip timer running, so the dots go on, now with the entering-game
            // text.
            case State.EnterGame:
                tip.gameObject.SetActive(true);
                login.gameObject.SetActive(false);
                enter.gameObject.SetActive(false);
                if (serverSelect)
                {
                    serverSelect.gameObject.SetActive(false);
                }
                break;

            case State.EnterGameFailed:
                tip.gameObject.SetActive(false);
                login.gameObject.SetActive(true);
                enter.gameObject.SetActive(true);
                if (serverSelect)
                {
                    NGUITools.SetActive(serverSelect.gameObject, true);
                }
                CancelInvoke("RefreshTip");
                break;

            // These two states only hide or show the enter button while the server list is being
            // fetched.
            case State.GetServerListBefor:
                NGUITools.SetActive(login.gameObject, false);
                break;

            case State.GetServerListAfter:
                NGUITools.SetActive(login.gameObject, true);
                break;
        }
    }

    /// <summary>
    /// Appends one to three dots. For example, dotCount 0 gives count 0 and one dot, 2 gives three
    /// dots, and 3 wraps back to one dot.
    /// </summary>
    void RefreshTip()
    {
        int count = dotCount % 3;
        string text = (state == State.EnterGame) ? "进入游戏中" : "登录中";
        for (int i = 0; i <= count; i++)
        {
            text += ".";
        }
        tip.text = text;
        dotCount++;
    }

    /// <summary>
    /// Registers handlers for the forced-offline, under-age info and account-forbid pushes; the
    /// responses to requests are handled separately through SendMessage callbacks.
    /// </summary>
    void InitNetwork()
    {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle((ushort)MSGType.ROOTLOGIN,
            (ushort)LoginMsgID.FORCED_TO_TAKEOFF_LINE_S2C, ActiviationHandle);
		MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle((ushort)MSGType.ROOTLOGIN,
			(ushort)LoginMsgID.UNADULT_INFO_S2C, UnAdultHandler);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle((ushort)MSGType.ROOTSYS, (ushort)SysMsgID.ACCOUNTFORBID_USER_SYS_S2C, 
            OnAccountDisabled);
    }

    /// <summary>
    /// The order matters. account must be loaded before InitItem, because InitLogin pre-fills the
    /// inputs from it, and WelcomeBack needs comeBackTip, which InitItem looks up.
    /// </summary>
    protected override void OnInit()
    {
        try
        {
            account = PlatformPlugin.Instance.Account;
            LoadAccount();
            InitItem();
            InitNetwork();
            WelcomeBack();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Caches the bottom-panel widgets and wires the enter, manage and server-select buttons. It
    /// assumes the child paths exist; a missing one throws into OnInit's catch and skips the
    /// remaining setup.
    /// </summary>
    void InitItem()
    {
        InitLogin();

        enter = transform.FindChild("Bottom/enter");
        all = transform.FindChild("Bottom/all");
        last = transform.FindChild("Bottom/last");
        tip = transform.FindChild("Bottom/tip").GetComponent<UILabel>();
        comeBackTip = transform.FindChild("Bottom/ComeBackTip").gameObject;
        comeBackLabel = transform.FindChild("Bottom/ComeBackTip/ComeBack").GetComponent<UILabel>();
        login = enter.FindChild("btnEnter").gameObject;
        UIEventListener.Get(login).onClick = (go) =>
        {
            ConnectServer();
        };
        loginManage = enter.FindChild("btnManage").gameObject;
        UIEventListener.Get(loginManage).onClick = (go) =>
        {
            PlatformPlugin.Instance.Call(U3DCallback.EnterAccountManage);
        };
        serverSelect = enter.FindChild("current");
        // In children-protected mode the server picker is hidden and its button is never wired,
        // and InitUI also returns early in that mode.
        if (!Main.instance.ChildrenProtectedEnabled)
        {
            UIEventListener.Get(serverSelect.FindChild("btnSelectArea").gameObject).onClick = (go) =>
            {
                // Ignores the click until a server list has been loaded.
                if (MonoSingleton<CNetworkManager>.instance.servers.Count == 0) {
                    return;
                }
                InitUI(isServer: true);
            };
        }
        else
        {
            serverSelect.gameObject.SetActive(false);
        }
        lblCurServer = serverSelect.FindChild("label").GetComponent<UILabel>();
		lblVersion = 	transform.FindChild ("Bottom/lblVersion").GetComponent<UILabel> ();
		lblVersion.text = string.Format (Config.Instance.GetTextById (11009), ResourceMgr.Instance.Version);
        // In special-server mode the lists and picker are hidden and nulled, so
        // ShowLastLoginServer, ShowAllServer, InitUI and SetState skip them.
        if (!string.IsNullOrEmpty(Main.instance.SpecialServer)) {
            all.gameObject.SetActive(false);
            all = null;
            last.gameObject.SetActive(false);
            last = null;
            serverSelect.gameObject.SetActive(false);
            serverSelect = null;
        }
    }

	/// <summary>
	/// With the plugin on and no valid account, it asks the plugin to log in first and resumes
	/// through OnLogin. Otherwise it connects to the login gateway, and OnConnect continues the
	/// flow. LoginGameServerHandle also calls it by name through Invoke.
	/// </summary>
	void ConnectServer() {
        if (PlatformPlugin.IsEnable && !PlatformPlugin.Instance.Account.Valid) {
            PlatformPlugin.Instance.OnLogin = (account) =>
            {
                DoOpen();
                SetState(State.Logined);
            };
            PlatformPlugin.Instance.OnNotify(U3DCallback.PlayAnim);
        }
        else {
            SetState(State.Logining);
            CNetworkManager mgr = MonoSingleton<CNetworkManager>.instance;
            if (string.IsNullOrEmpty(Main.instance.SpecialServer))
            {
                CNetworkManager.ServerInfo server = mgr.GetServerResourceInfo();
                // Platform mode connects by zone name and the server's own port. Otherwise it uses
                // the raw IP, with port 16001 for one specific address and 6001 for all others.
                string ip = PlatformPlugin.IsEnable ? server.zoneName : server.IP;
                int port = PlatformPlugin.IsEnable ? server.port : (ip == "203.0.113.10" ? 16001 : 6001);

                if (string.IsNullOrEmpty(ip))
                {
                    Main.LogError("NO Server Error!");
                    SetState(State.LoginFailed);
                    return;
                }

                mgr.Connect(ip, port, OnConnect);
            }
            else
            {
                // Special-server mode skips the server list and connects to the configured host on
                // a fixed port.
                mgr.Connect(Main.instance.SpecialServer, 8101, OnConnect);
            }
        }
	}

	/// <summary>
	/// Resets to NotConnect first. In platform mode the server list is fetched only after the
	/// plugin's OnLogin fires; otherwise DoOpen runs at once.
	/// </summary>
	protected override void OnOpen (params object[] args) 
	{
        try
        {
            SetState(State.NotConnect);
            if (PlatformPlugin.IsEnable)
            {
                PlatformPlugin.Instance.OnLogin = (account) =>
                {
                    DoOpen();
                    SetState(State.Logined);
                };
                PlatformPlugin.Instance.OnNotify(U3DCallback.PlayAnim, PlatformCode.FAILED);
            }
            else
            {
                DoOpen();
            }
        }
        catch (System.Exception e)
        {
            Main.Log(e.ToString());
        }
	}

    /// <summary>
    /// Fetches the server list. On success it shows the last-used server and the entry panel and
    /// starts the game counter. On failure it waits 2 units on DelayCall, then asks the user, and
    /// confirming calls DoOpen again, so retries can go on as long as the user keeps confirming.
    /// </summary>
    void DoOpen() 
    {
        SetState(State.GetServerListBefor);
        if (MonoSingleton<CNetworkManager>.instance.GetServerList())
        {
            SetState(State.GetServerListAfter);
            CNetworkManager.ServerInfo lastServer = MonoSingleton<CNetworkManager>.instance.LastServer;
            lblCurServer.text = lastServer.name;
            InitUI(isEnter: true);
            GameCounter.Begin();
            GameCounter.SetLogEnabled(true);
        }
        else 
        {
            Debug.LogError("Can't get server list, request again.");
            Utils.Instance.DelayCall(2, delegate()
            {
                UITipManager.Instance().ShowTip(37037, (ok) =>
                {
                    if (ok)
                    {
                        DoOpen();
                        Main.Log("Request to get server list again.");
                    }
                    else
                    {
                        Main.Log("Close. Never request again.");
                        // Declining still shows the enter button again, even though no list was
                        // loaded.
                        SetState(State.GetServerListAfter);
                    }
                });
            });
        }
        // Runs in both branches, before any delayed retry has finished.
        WelcomeBack();
    }

    /// <summary>
    /// Callback for the gateway connection. A failed connect returns the UI to LoginFailed. A
    /// successful connect sends the login request only after ResourceMgr confirms the version.
    /// </summary>
    void OnConnect(bool connected)
    {
        try
        {
            if (!connected)
            {
                UITipManager.Instance().ShowTip(21009);
                SetState(State.LoginFailed);
            }
            else
            {
                ResourceMgr.Instance.CheckVersion((versionValid) => {
                    if (versionValid)
                    {
                        DoLogin();
                    }
                    else
                    {
                        UITipManager.Instance().ShowTip(37024, (sure) =>
                        {
                            sure = false;
                            if (sure)
                            {
                                Utils.Instance.DelayCall(1.5f, () =>
                                {
                                    ResourceMgr.Instance.InstallNewAPK();
                                    SetState(State.LoginFailed);
                                });
                            }
                            else
                            {
                                SetState(State.LoginFailed);
                                Main.GameOver();
                            }
                        });
                    }
                });
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Switches between the entry panel and the server lists. For example, InitUI(isEnter: true)
    /// hides last and all and shows enter, while InitUI(isServer: true) fills and shows both lists
    /// and hides enter.
    /// </summary>
    void InitUI(bool isEnter = false, bool isServer = false)
    {
        if (Main.instance.ChildrenProtectedEnabled)
        {
            return;
        }

        if (isServer)
        {
            ShowLastLoginServer();
            ShowAllServer();
        }

        if (last)
        {
            last.gameObject.SetActive(isServer);
        }
        if (all)
        {
            all.gameObject.SetActive(isServer);
        }
        if (enter)
        {
            enter.gameObject.SetActive(isEnter);
        }
    }

    /// <summary>
    /// Fills the last grid with one row per server in servers.Values. Rows are taken by index, so
    /// the grid needs at least GetServerCount children after CopyFixNumChild, and that count must
    /// match the dictionary size.
    /// </summary>
    void ShowLastLoginServer()
    {
        if (!last)
            return;
        if (lastRowList.Count > 0)
            return;
        int serverCount = MonoSingleton<CNetworkManager>.instance.GetServerCount();
        Transform grid = last.FindChild("last/grid");
        Utils.CopyFixNumChild(grid, serverCount);
        int j = 0;
        foreach (CNetworkManager.ServerInfo _info in MonoSingleton<CNetworkManager>.instance.servers.Values)
        {
            Transform trans = grid.GetChild(j++);
            trans.name = _info.ID.ToString();

            UILabel label = trans.FindChild("Name").GetComponent<UILabel>();
            string name = _info.name;
            label.text = name;

            // Declared inside the loop, so each click closure keeps its own server ID instead of
            // sharing the last one.
            int serverID = _info.ID;
            int sataeID = 0;

            // Fills sataeID with the text ID of the status label and returns whether the server
            // can be chosen; disabled rows are greyed out by SetButtonColor.
            bool enabledItem = MonoSingleton<CNetworkManager>.instance.GetServerStateText(ref sataeID, _info.state);
            Utils.SetButtonColor(trans.gameObject, enabledItem);
            if (enabledItem)
            {
                // Choosing an enabled server updates the current-server label and LastServer,
                // which ConnectServer and ConnectedGameServer read later.
                UIEventListener.Get(trans.gameObject).onClick = (go) =>
                {
                    InitUI(isEnter: true);
                    if (enabledItem)
                    {
                        lblCurServer.text = label.text;
                        MonoSingleton<CNetworkManager>.instance.LastServer = MonoSingleton<CNetworkManager>.instance.GetServerInfo(serverID);
                    }
                };
            }
            else
            {
                UIEventListener.Get(trans.gameObject).onClick = (go) =>
                {
                    InitUI(isEnter: true);
                };
            }
            trans.transform.FindChild("State").GetComponent<UILabel>().text = Config.instance.GetTextById(sataeID);
        }
        // Reposition lays out the rows again after the children were copied and renamed.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Builds the all grid the same way ShowLastLoginServer builds the last grid, with the same
    /// index and child-count precondition and the same per-row click handling.
    /// </summary>
    void ShowAllServer()
    {
        if (!all)
            return;
        if (allRowList.Count > 0)
            return;
        
        Transform grid = all.FindChild("all/grid");
        int serverCount = MonoSingleton<CNetworkManager>.instance.GetServerCount();
        Utils.CopyFixNumChild(grid, serverCount);
        int j = 0;
        foreach (CNetworkManager.ServerInfo _info in MonoSingleton<CNetworkManager>.instance.servers.Values)
        {
            Transform item = grid.GetChild(j++);
            item.name = _info.ID.ToString();

            UILabel label = item.FindChild("Name").GetComponent<UILabel>();
			string name =_info.name;
            label.text = name;

            int ServerID = _info.ID;
            int statusID = 0;

            // statusID receives the label text ID through ref; the return value decides whether
            // the row is greyed out and whether it can set LastServer.
            bool enabledItem = MonoSingleton<CNetworkManager>.instance.GetServerStateText(ref statusID, _info.state);
            Utils.SetButtonColor(item.gameObject, enabledItem);
            if (enabledItem)
            {
                UIEventListener.Get(item.gameObject).onClick = (go) =>
                {
                    InitUI(isEnter: true);
                    if (enabledItem)
                    {
                        lblCurServer.text = label.text;
                        MonoSingleton<CNetworkManager>.instance.LastServer = MonoSingleton<CNetworkManager>.instance.GetServerInfo(ServerID);
                    }
                };
            }
            else
            {
                UIEventListener.Get(item.gameObject).onClick = (go) =>
                {
                    InitUI(isEnter: true);
                };
            }
            item.transform.FindChild("State").GetComponent<UILabel>().text = Config.instance.GetTextById(statusID);
            
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Runs after a successful gateway login. It downloads resources from LastServer's resource
    /// host, drops the gateway connection and connects to the game server given in the login reply.
    /// On success it calls EnterGameServer; failures set LoginFailed or EnterGameFailed.
    /// </summary>
    public void ConnectedGameServer(HeroEraProto.UserLonginReturn loginRet)
    {
            CNetworkManager.ServerInfo info = MonoSingleton<CNetworkManager>.instance.LastServer;

            string resIP = info.resServerIP;
            if (!string.IsNullOrEmpty(Main.instance.SpecialServer)) {
                resIP = "res.game.example";
            }

            ResourceMgr.Instance.LoadResourceFromServer(resIP, (ok) =>{
                if (ok) {
                    Main.Log("disconnect with the login server : {0}", resIP);
                    MonoSingleton<CNetworkManager>.Instance().Disconnect();
                    Main.Log("disconnect with the login server : {0}", resIP);

                    string ip = loginRet.server_ip;
                    int port = loginRet.server_port;

                    if (!string.IsNullOrEmpty(Main.instance.SpecialServer))
                    {
                        // Dns.GetHostEntry blocks while it resolves and throws if resolution
                        // fails; only the first address is used, and the port is fixed in this
                        // mode.
                        IPHostEntry hostInfo = Dns.GetHostEntry("s1.game.example");
                        ip = hostInfo.AddressList[0].ToString();
                        Debug.LogWarning(String.Format("Dns.GetHostEntry DNS:{0} IP:{1} ", "s1.game.example", ip));
                        port = 8102;
                    }
                    else
                    {
                        // In platform mode the IP from the login reply is replaced by the resolved
                        // zone name of LastServer, but the reply's port is kept.
                        if (PlatformPlugin.IsEnable)
                        {
                            Debug.LogWarning(String.Format("CNetworkManager.instance.LastServer:{0} server ID:{1}", MonoSingleton<CNetworkManager>.instance.LastServer.zoneName, MonoSingleton<CNetworkManager>.instance.LastServer.ID));
                            IPHostEntry hostInfo = Dns.GetHostEntry(MonoSingleton<CNetworkManager>.instance.LastServer.zoneName);
                            ip = hostInfo.AddressList[0].ToString();
                            Debug.LogWarning(String.Format("Dns.GetHostEntry DNS:{0} IP:{1} ", MonoSingleton<CNetworkManager>.instance.LastServer.zoneName, ip));
                        }
                    }
                    Main.Log("ConnectedGameServer IP:{0} port:{1} ", ip, port);
                    MonoSingleton<CNetworkManager>.Instance().Connect(ip, port, (connected) =>
                    {
                        if (connected)
                        {
                            Main.Log("Connect game server OK!");
                            EnterGameServer(loginRet);
                        }
                        else
                        {
                            UITipManager.Instance().ShowTip(21009);
                            SetState(State.EnterGameFailed);
                        }
                    });
                }
                else
                {
                    SetState(State.LoginFailed);
                }
            });
    }

    /// <summary>
    /// Sends the game-server login with the user_id and time_key that the gateway returned; the
    /// reply goes to LoginGameServerHandle, with a 10-second timeout handled by
    /// Utils.DefaultTimeout.
    /// </summary>
    void EnterGameServer(HeroEraProto.UserLonginReturn loginRet)
    {
        Main.Log("EnterGameServer...");
        HeroEraProto.LeagueLoginRequest request = new  HeroEraProto.LeagueLoginRequest();
        request.user_name = account.name;
        request.password = account.pwd;
        request.user_id = loginRet.user_id;
        request.random_key = loginRet.time_key;

		MonoSingleton<CNetworkManager>.Instance().SendMessage<HeroEraProto.LeagueLoginRequest>(request, (ushort)MSGType.ROOTLOGIN, (ushort)LoginMsgID.LEAGUE_USER_LOGIN_C2S,
            new MsgHandle(LoginGameServerHandle), cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 10f, Utils.DefaultTimeout);
    }

    /// <summary>
    /// Handles the game-server login reply. It is also registered by CreateRole, so a successful
    /// role creation comes back here. Return code 0 with a league goes to the main UI; without a
    /// league it goes to role creation.
    /// </summary>
    public void LoginGameServerHandle(ProtobufCommand comm)
    {
        Main.Log("LoginGameServerHandle...");
        SetState(State.EnterGame);
        HeroEraProto.LeagueLoginReturn ret = (HeroEraProto.LeagueLoginReturn)comm.Object;
        if (ret.retcode == 0)
        {
            if (ret.if_have_league)
            {
                MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo = ret.league_basic_info;
                // The main windows open only after TimeMgr reports the server time.
                // SubmitExtendata and SetStatisticalParameter read leagueBasicInfo, so it is
                // stored first.
                TimeMgr.Create((ok) =>
                {
                    if (ok)
                    {
                        CSystemEventManager.Invoke(ESystemEventType.EN_LOGIN_GOTTED_SERVER_TIME, null);
                        SubmitExtendata();
                        SetStatisticalParameter();
                        UILoading.Instance.EndProgress();

                        Main.instance.SetCurretStage(StageType.MainUI);
                        UIManager.Instance().OpenWindow(WinID.UIMain);
                        UIManager.Instance().OpenWindow(WinID.UILeague);
                        UIManager.Instance().OpenWindow(WinID.UIHome);
                    }
                    else
                    {
                        Main.LogError("Can't create TimeMgr.");
                        Main.ReLogin();
                    }
                });

                // Called straight after TimeMgr.Create, without waiting for its callback.
                MonoSingleton<CNetworkManager>.instance.OnEnterGame();
            }
            else
            {
                UILoading.Instance.EndProgress();
                UIManager.Instance().CloseWindow(WinID.UIServer);
                // This window is closed before role creation, so any later SetState call on it
                // returns early.
                isFirstLogin = true;
                if (Main.instance.IsPlayNewPlayerAnim) {
                    Handheld.PlayFullScreenMovie("CG.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
                    UISceneLoading.Show();
                    // When the intro is enabled, the movie plays and the battle videos are
                    // preloaded before CreateRole runs.
                    MonoSingleton<BattleVideo>.instance.PreviewAll(() => {
                        CreateRole();
                    });
                }
                else 
                {
                    UISceneLoading.Show();
                    CreateRole();
                }
            }
        }
        //连接网关失败
        else if (ret.retcode == 101)
        {
            //重新连接网关
            Invoke("ConnectServer", 2.5f);
        }
        else
        {
            // Looks up the prompt text for the return code, falling back to "Unknown" when none
            // exists.
            UILoading.Instance.Tip = Config.Instance.GetColumn<string>(Config.Table.Prompt, ret.retcode, PID.Text, "Unknown");
            SetState(State.EnterGameFailed);
        }
    }

    /// <summary>
    /// Passes the league name, ID and level and the chosen server's ID and name to the platform
    /// plugin. It must run after leagueBasicInfo has been set.
    /// </summary>
    void SubmitExtendata() {
        string LeagueName = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_name;
        string LeagueID = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_id.ToString();
        string LeagueLevel = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_level.ToString();
        string UserServerID = MonoSingleton<CNetworkManager>.instance.LastServer.ID.ToString();
        string UserServerName = MonoSingleton<CNetworkManager>.instance.LastServer.name;

        PlatformPlugin.Instance.Call(U3DCallback.SubmitExtendata, null, LeagueName, 
            LeagueID,
            LeagueLevel,
            UserServerID,
            UserServerName
            );
    }

    /// <summary>
    /// Fills the statistics IDs before InitUmengConfig, which runs last.
    /// </summary>
    void SetStatisticalParameter() {
        StatisticalDataManager statDM = MonoSingleton<StatisticalDataManager>.Instance();

        statDM.userID = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_id;
        statDM.platformid = PlatformPlugin.Instance.platformID;
        statDM.gameid = PlatformPlugin.Instance.gameId;
        MonoSingleton<StatisticalDataManager>.instance.InitUmengConfig();
    }

    /// <summary>
    /// Loads login scene "1" with SelectCharacter set and opens the create-role window once the
    /// scene exists. If the scene comes back null, the window is not opened and SelectCharacter
    /// stays true.
    /// </summary>
    void CreateRole() {
        System.Action doAction = () =>
        {
            UICreateRole win = UIManager.Instance().OpenWindow(WinID.UICreateRole) as UICreateRole;
            win.OnCreateRole = (roleName) =>
            {
                // The handler is registered before the create request is sent, so the league-login
                // reply reaches LoginGameServerHandle.
                MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle((ushort)MSGType.ROOTLOGIN, (ushort)LoginMsgID.LEAGUE_USER_LOGIN_SC2C, 
                    LoginGameServerHandle, 10f, Utils.DefaultTimeout);
                MonoSingleton<CNetworkManager>.Instance().SendMessage<HeroEraProto.CreateLeagueRequest>(
                    new HeroEraProto.CreateLeagueRequest()
                    {
                        league_icon = win.selectRole,
                        league_name = roleName
                    }, (ushort)MSGType.ROOTLOGIN, (ushort)LoginMsgID.CREATE_LEAGUE_C2S);
            };

            win.OnCreateReturn = (b) =>
            {
                // When creation reports failure, the league handler under the client-version main
                // type is unregistered.
                if (!b)
                {
                    MonoSingleton<CNetworkManager>.Instance().UnRegistMsgHandle(cmd.CmdRootType.CMD_ROOT_LEAGUE,
                        cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER);
                }
            };
        };
        LoginScene.SelectCharacter = true;
        MonoSingleton<SceneManager>.instance.Enter<LoginScene>("1", delegate(LoginScene scene) {
            if (scene == null) {
                return;
            }
            doAction.Invoke();
            LoginScene.SelectCharacter = false;
        }, false, true);
    }
    //账号异常处理
    public void ActiviationHandle(ProtobufCommand comm){
        // Opens the activation window, and its callback returns to the login scene.
        UIManager.Instance().OpenWindow(WinID.UIActive, (message) =>
        {
            LoginScene.EnterLogin();
        });
    }
	//防沉迷相关
	const int hours_1 = 60 * 60;
	/// <summary>
	/// In seconds, hours_3 is 10800 and hours_5 is 18000.
	/// </summary>
	const float hours_3 = 3 * 60 * 60;
	const float hours_5 = 5 * 60 * 60;
	/// <summary>
	/// Time.time in whole seconds when the under-age info arrived; ShowUnAdultWarning counts
	/// elapsed play time from it.
	/// </summary>
	int startTime;
	int onlineSeconds;
	/// <summary>
	/// Stores the server's online seconds, shows a first tip and schedules the first warning at the
	/// next full online hour. For example, 1500 seconds gives a delay of 3600 - 1500 = 2100. Values
	/// of an hour or more give a delay of 0, so the warning fires at once.
	/// </summary>
	public void UnAdultHandler(ProtobufCommand comm){
		HeroEraProto.UnAdultInfo ret = (HeroEraProto.UnAdultInfo)comm.Object;
		int type = ret.type;
		onlineSeconds = ret.online_seconds;
		startTime = (int)Time.time;
		Main.Log ("[SC]防沉迷:(type)" + type + ", (onlineSeconds)" + onlineSeconds);

		UITipManager.Instance().ShowTip(36002);
		float temp = 0;
		if(onlineSeconds < hours_1){
			temp = hours_1 - onlineSeconds%hours_1;
		}
		Invoke("ShowUnAdultWarning", temp);
	}
	/// <summary>
	/// Adds the time elapsed since the info arrived to the server's count and reschedules itself,
	/// so the chain keeps running. Below 3 hours it repeats hourly; from 3 hours it halves
	/// ProduceRate and repeats every 30 minutes; from 5 hours it sets ProduceRate to 0 and repeats
	/// every 15 minutes. For example, 9000 seconds plus 1800 elapsed gives 10800, the middle band.
	/// </summary>
	void ShowUnAdultWarning(){
		int seconds = (int)Time.time - startTime + onlineSeconds;
		int type = 0;
		float time = 0;
		if(seconds < hours_3){
			time = hours_1;
			type = 36001;
		}else if(seconds >= hours_3 && seconds < hours_5){
			time = 30 * 60;
			MonoSingleton<CPlayerDataManger>.instance.ProduceRate = 0.5f;
			type = 36003;
		}else if(seconds >= hours_5){
			time = 15 * 60;
			MonoSingleton<CPlayerDataManger>.instance.ProduceRate = 0;
			type = 36004;
		}
		UITipManager.Instance().ShowTip(type);
		Invoke("ShowUnAdultWarning", time);
	}
	//请求附加数据
	void RequestAdditionalData(){
		MonoSingleton<NobilityData>.instance.RequestNobilityLevel();
	}

    /// <summary>
    /// Values passed to SetState, which maps each one to a set of visible widgets.
    /// </summary>
    enum State
    {
        NotConnect,
        Logining,
        LoginFailed,
        Logined,
        EnterGame,
        EnterGameFailed,
        GetServerListBefor,
        GetServerListAfter,
    }
}
