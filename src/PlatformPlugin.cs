/*
 * Base for platform SDK bridges, kept as a single instance that survives scene loads. Call packs
 * its arguments into JSON, stores the callback under its API key and hands the JSON to the
 * overridable call method. The SDK reports back through Callback with a JSON string whose
 * callbackType names a U3DCallback. That result goes to the stored callback, or to OnNotify if
 * none is stored. When enable is false, calls answer at once with a null result instead.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// 平台插件基类
/// </summary>
public abstract class PlatformPlugin : MonoBehaviour
{
    private static PlatformPlugin instance = null;

    public int version;
    /// <summary>
    /// SDK渠道标识
    /// </summary>
    public int platformID = 1004;

    public int gameId = 105;
    /// <summary>
    /// 调试模式
    /// </summary>
    public bool debugMode = true;

    /// <summary>
    /// 服务器选择
    /// </summary>
    public ConnectServerURL ConnetServer = ConnectServerURL.NormalPublish;

    public string appKey;
    public string appID;

    public string chanal = string.Empty;

    /// <summary>
    /// 平台账号验证OK后执行此事件
    /// </summary>
    public Action<AccountInfo> OnLogin;
    public Action OnLogOut = null;

    public bool enable;

    /// <summary>
    /// 账户
    /// </summary>
    protected AccountInfo account = new AccountInfo();

    private GUIText debug = null;

    protected Dictionary<U3DCallback, Action<JsonData>> callbacks = new Dictionary<U3DCallback, Action<JsonData>>();

    public static PlatformPlugin Instance { get { return instance; } }


    public AccountInfo Account
    {
        get { return account; }
        set { account = value; }
    }

    public class AccountInfo
    {
        public string ID = null;
        public string name = null;
        public string token = null;
        public string pwd = null;

        public override string ToString()
        {
            return string.Format("AccountInfo[ID:{0}, name:{1}, pwd:{2}, token:{3}]", ID, name, pwd, token);
        }

        public bool Valid
        {
            set
            {
                // Assigning true changes nothing; assigning false clears ID, which makes the
                // getter return false.
                if (!value)
                {
                    ID = string.Empty;
                }
            }

            get { return !string.IsNullOrEmpty(ID); }
        }
    }

    void Awake()
    {
        OnAwake();
    }

    protected void OnAwake()
    {
        // The first instance to wake wins; later ones only log a warning and are not made
        // persistent.
        if (instance != null)
        {
            Debug.LogWarning("duplicated platform plug instance!");
            return;
        }

        instance = this;
        DontDestroyOnLoad(this);
    }

    public bool Call(U3DCallback api, Action<JsonData> callback = null, params object[] datas)
    {
        // A disabled plugin reports success and invokes the callback at once with null, so callers
        // must accept a null result.
        if (!enable)
        {
            if (callback != null)
            {
                callback(null);
            }
            return true;
        }
        if (callback != null)
        {
            // Only one callback is kept per API: a newer one replaces the old, and this class does
            // not remove entries.
            callbacks[api] = callback;
        }
        if (datas.Length > 0)
        {
            JsonData jd = new JsonData();
            for (int i = 0; i < datas.Length; i++)
            {
                // Each argument gets a key data0, data1 and so on; Call(api, cb, "a", 5) sends
                // {"data0":"a","data1":5}.
                JsonData temp = new JsonData(datas[i]);

                jd["data" + i] = temp;
            }

            string json = jd.ToJson();
            return call(api, json);
        }

        return call(api, null);
    }

    public void Callback(string paramJson)
    {
        try
        {
            if (string.IsNullOrEmpty(paramJson))
            {
                Debug.LogError("Invalid platform callback without params!");
                return;
            }
            JsonData hashTable = JsonMapper.ToObject(paramJson);
            string cbStr = (string)hashTable["callbackType"];
            // Enum.Parse throws for a name that is not a U3DCallback member; that and other
            // malformed payloads land in the catch below and are only logged.
            U3DCallback cbType = (U3DCallback)Enum.Parse(typeof(U3DCallback), cbStr);

            Action<JsonData> cb = null;
            if (!callbacks.TryGetValue(cbType, out cb))
            {
                // Types with no registered callback go to the overridable OnNotify together with
                // the whole parsed object.
                OnNotify(cbType, hashTable);
            }
            else
            {
                cb(hashTable);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    public static void Log(string msg, params object[] args)
    {
        if (instance != null && instance.debug != null)
        {
            instance.debug.text = string.Format(msg, args);
        }
    }

    public static bool IsEnable
    {
        get
        {
            // Unity's implicit bool check also yields false once the instance object has been
            // destroyed.
            return Instance && Instance.enable;
        }
    }

    //调用支付接口
    protected virtual bool payCall(U3DCallback api, object obj)
    {
        return false;
    }

    /// <summary>
    /// 调用SDK，以JSON格式进行参数与返回值的解析
    /// </summary>
    /// <param name="api">接口</param>
    /// <param name="param">请求参数</param>
    /// <returns>本地调用结果, 仅代表是否成功发起调用</returns>
    protected virtual bool call(U3DCallback api, string param)
    {
        return false;
    }

    public virtual void OnNotify(U3DCallback api, JsonData hashTable = null)
    {

    }

    /// <summary>
    /// 平台代码通知
    /// </summary>
    /// <param name="type"></param>
    /// <param name="code"></param>
    /// <param name="data"></param>
    public virtual void OnNotify(U3DCallback type, PlatformCode code, JsonData data = null)
    {
        Main.Log(string.Format("OnNotify:(type:{0}, code:{1}, data:{2})", type, code, data));
    }
}
