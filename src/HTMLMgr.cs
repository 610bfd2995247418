/*
 * Singleton that configures the HtEngine HTML renderer in Init: a Unity logger, an NGUI device,
 * the link hover color and press factor, and onLinkClicked as the link callback name. External
 * atlases resolve by name through the DynamicAtlas that RequireComponent guarantees on the same
 * object. Every font name resolves to the UI manager's default font. Setup errors are logged, not
 * rethrown.
 */
using System;

using UnityEngine;
using HTMLEngine;
using HTMLEngine.NGUI;
using HTMLEngine.Unity3D;

[RequireComponent(typeof(DynamicAtlas))]
public class HTMLMgr : MonoSingleton<HTMLMgr> {
    private DynamicAtlas atlases;
    protected override void Init()
    {
        try
        {
            HtEngine.RegisterLogger(new Unity3DLogger());
            //注册html节点设备
            HtEngine.RegisterDevice(new NGUIDevice());
            HtEngine.LinkHoverColor = HtColor.Parse("#FF4444");//设置链接的悬浮色
            HtEngine.LinkPressedFactor = 0.5f;//设置链接被按下状态的颜色明暗因子
            //设置响应链接单击事件的方法名，NGUIHTML内部会通知同级以及父级对象执行此方法
            HtEngine.LinkFunctionName = "onLinkClicked";
            atlases = GetComponent<DynamicAtlas>();
            HtEngine.GetExtAltas = new Func<string, UIAtlas>(atlases.GetAtlas);
            HtEngine.GetExtFont = (fontName) => { return UIManager.Instance().defFont; };
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    internal void onBtnDemoClicked(GameObject senderGo)
    {
    }

    internal void onLinkClicked(GameObject senderGo)
    {
        // Only logs the link text, and only when the clicked object carries an NGUILinkText.
        NGUILinkText link = senderGo.GetComponent<NGUILinkText>();
        if (link != null)
        {
            Debug.Log(link.linkText);
        }
    }

    /// <summary>
    /// 创建一个HTML控件
    /// </summary>
    /// <param name="parent">要挂载的GameObject</param>
    /// <returns></returns>
    public NGUIHTML AddHTML (GameObject parent) {
        return Utils.SafeGetComponent<NGUIHTML>(parent);
    }
}
