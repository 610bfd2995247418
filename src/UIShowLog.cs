/*
 * Shows Unity log messages in a label, with buttons to close the window, clear the text and run a
 * resource garbage collection. Logging is hooked while the component is enabled and unhooked when
 * it is disabled. The label keeps only recent output.
 */
using UnityEngine;

public class UIShowLog : UIWin
{
    UILabel labelText;

    #region 初始化

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    void InitItem()
    {
        labelText = transform.Find("Panel/text").GetComponent<UILabel>();
        labelText.text = string.Empty;

        UIEventListener.Get(transform.Find("Panel/BntClose").gameObject).onClick =
            (GameObject ret) =>
            {
                UIManager.Instance().CloseWindow(this, showDefaultWin: true);
            };

        UIEventListener.Get(transform.Find("Panel/BntClear").gameObject).onClick =
            (GameObject ret) =>
            {
                labelText.text = string.Empty;
            };

        UIEventListener.Get(transform.Find("Panel/BntGC").gameObject).onClick =
            (GameObject ret) =>
            {
                ResourceMgr.GCCollect();
            };
    }
    #endregion


    
    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
    }

    void OnEnable()
    {
        Application.RegisterLogCallback(HandleLog);
    }

    void OnDisable()
    {
        // Passing null removes whatever log callback is registered, not only this one.
        Application.RegisterLogCallback(null);
    }




    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // A message is kept only when its type exactly matches the current log level. For example,
        // with the level at Error, warnings and normal logs are dropped.
        if (!(
            (type == LogType.Error && Main.instance.logLevel == LogLevel.Error)
            || (type == LogType.Warning && Main.instance.logLevel == LogLevel.Warning)
            || (type == LogType.Log && Main.instance.logLevel == LogLevel.Normal)))
        {
            return;
        }

        labelText.text += logString + "\n";
        labelText.text += "-------------------------------------------\n";
        // Once the text passes 700 characters, the first 350 are dropped. For example, 720
        // characters leave the last 370.
        if (labelText.text.Length > 700)
        {
            labelText.text = labelText.text.Substring(350);
        }
    }

    void OnSelectLevelChanged(object param)
    {
        string level = (string)param;
        // The string must name a LogLevel member, otherwise Enum.Parse throws.
        Main.instance.logLevel = (LogLevel)System.Enum.Parse(typeof(LogLevel), level);
    }
}
