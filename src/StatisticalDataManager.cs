/*
 * Collects counts of configured client events and posts them as one UTF-8 JSON body to a fixed
 * stats endpoint. InitUmengConfig loads a map from event path to key out of the EventTrace table.
 * StatisticalData looks a name up in that map, reports the key to GameCounter and counts it in
 * dataDic. Init calls StartCoroutineSendData every 30 seconds, and a send also starts early once
 * dataDic holds maxSendCount keys. isSend stops a second upload from starting while one is in
 * flight, and dataDic is cleared after each finished upload, whether it succeeded or failed.
 */
using LitJson;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class StatisticalDataManager : MonoSingleton<StatisticalDataManager>
{
    public int userID;
    public int gameid;
    public int platformid;
    public long time;
    public int lastUpdateTime;
    public int delayTime;

    public readonly string url = "http://stats.example/game-stat/client/function/eventStat.do";
    public Dictionary<string, string> eventDic = new Dictionary<string, string>();
    public string channel = string.Empty;
    public Dictionary<string, int> dataDic = new Dictionary<string, int>();
    bool isSend = true;
    /// <summary>
    /// This threshold counts distinct keys, not total events: 50 keys trigger an early send, and
    /// 100 keys clear the data.
    /// </summary>
    int maxSendCount = 50;
    protected override void Init()
    {
        // Starts after a delay of 0 and repeats every 30 seconds. The method is found by its name
        // string, so renaming StartCoroutineSendData stops the timer without a compile error.
        InvokeRepeating("StartCoroutineSendData", 0, 30);
    }
    public IEnumerator SendStatisticalData()
    {
        string paramsStr = string.Empty;
        try
        {
            paramsStr = SerializationJson();
        }
        catch(Exception ex)
        {
            Main.LogException(ex);
            paramsStr = string.Empty;
        }
        
        // An empty string (no data, no TimeMgr or a serialization error) skips the upload and
        // leaves isSend true, so the next tick tries again.
        if (!string.IsNullOrEmpty(paramsStr))
        {
            // Cleared before the request starts and set back once the response arrives, so timer
            // ticks during the wait start nothing.
            isSend = false;
            Encoding encoding = Encoding.UTF8;
            byte[] byteParams = encoding.GetBytes(paramsStr);
            UnityEngine.WWW data = new UnityEngine.WWW(url, byteParams);

            yield return data;

            if (data.error != null)
            {
                Main.LogError("SendDataError:" + data.error);
            }
            else
            {
                Main.Log("SendSuccess:" + data.text);
            }
            isSend = true;
            data.Dispose();
            // Data is cleared after both success and error, so counts from a failed upload are
            // dropped, and so are keys counted while the request was pending.
            Reset();
        }
    }

    public void StartCoroutineSendData()
    {
        if (isSend)
        {
            StartCoroutine("SendStatisticalData");
        }
    }

    public string SerializationJson()
    {
        try
        {
            // Without a TimeMgr there is no server time for the "time" field, so the method
            // returns an empty string and nothing is sent.
            if (TimeMgr.Instance == null)
            {
                Main.LogWarning("TimeMar not Instance");
                return string.Empty;
            }

            if (dataDic.Count == 0)
            {
                return string.Empty;
            }
            JsonData jsonData =new JsonData();
            jsonData["userid"] = userID.ToString();
            jsonData["gameid"] = gameid;
            jsonData["platformid"] = platformid;
            jsonData["time"] = TimeMgr.Instance.CurrentServerSecond;
            jsonData["channel"] = GameCounter.Instance.Channel;
            jsonData["data"] = new JsonData();
            foreach (KeyValuePair<string, int> item in dataDic)
            {
                // Each counted key becomes a field of the nested "data" object; for example, key k
                // counted three times gives "data":{"k":3}.
                jsonData["data"][item.Key.ToString()] = item.Value;
            }
            Main.Log("SerializationJson" + jsonData.ToJson());
            return jsonData.ToJson();
        }
        catch (Exception ex)
        {
            Main.LogError(ex.ToString());
            return string.Empty;
        }
    }

    public void Reset()
    {
        dataDic.Clear();
    }

    public void InitUmengConfig()
    {
        eventDic.Clear();
        var table = Config.Instance.GetTable(Config.Table.EventTrace);
        
        if (table == null)
        {
            Main.Log("EventTrace ConfigError!");
            return;
        }
        
        foreach (KeyValuePair<int, Property> item in table)
        {
            string path = item.Value.GetProperty<string>(PID.Path, string.Empty);
            string key = item.Value.GetProperty<string>(PID.Key, string.Empty);
            // Dictionary.Add throws on a repeated path, which ends the loop and leaves eventDic
            // partly filled.
            eventDic.Add(path, key);
        }
    }
    /// <summary>
    /// 统计数据, 每30秒发送数据, 数量达到 maxSendCount 时立即发送
    /// </summary>
    /// <param name="name">统计数据名称</param>
    /// <param name="count">统计数据</param>
    public void StatisticalData(string name,int count = 1)
    {
        string key = string.Empty;
        // Names without a mapping are ignored entirely, so nothing is counted until
        // InitUmengConfig has filled eventDic.
        if(!eventDic.TryGetValue(name,out key))
        {
            return;
        }
        GameCounter.Event(key);
        // Each call adds exactly one to the mapped key's count; a key seen for the first time
        // starts at 1.
        if (dataDic.ContainsKey(key))
        {
            dataDic[key]++;
        }
        else
        {
            dataDic.Add(key, 1);
        }

        if (dataDic.Count >= maxSendCount)
        {
            StartCoroutineSendData();
        }
        if(dataDic.Count >= maxSendCount * 2)
        {
            //防止 30s  数据量超出 maxSendCount *2 
            Reset();
        }
    }
}
