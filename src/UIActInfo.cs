/*
 * Hosts seven activity pages as child panels and shows the one named by the first open argument.
 * OnInit finds, initialises and hides each page. For six of the types, SwitchTo sends that page's
 * data request and shows the page only in the request's callback, while the world-welfare page
 * opens at once. openSerial goes up on every close, so a callback from an earlier open is dropped
 * instead of showing a page in a closed or reopened window.
 */
using Sellelio.Common;

using UnityEngine;

public class UIActInfo : UIWin
{
    private Sevenday sevenday;
    private Everyday everyday;
    private OnlineRwd onlineRwd;
    private ClassRwd classRwd;
    private LandRwd landRwd;
    private TopRwd topRwd;
    private WelfareOfWorld welfareOfWorld;
    /// <summary>
    /// Counts closes; each callback compares its captured copy with this value to tell whether the
    /// window closed after the request was sent.
    /// </summary>
    private int openSerial;

    protected override void OnInit()
    {
        base.OnInit();
        InitTab();
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };
    }

    private void InitTab()
    {
        // GetComponentInChildren skips inactive objects by default, so each page must be active
        // when OnInit runs; it is hidden right after Init until SwitchTo shows it.
        sevenday = GetComponentInChildren<Sevenday>();
        sevenday.Init();
        sevenday.gameObject.SetActive(false);

        everyday = GetComponentInChildren<Everyday>();
        everyday.Init();
        everyday.gameObject.SetActive(false);

        onlineRwd = GetComponentInChildren<OnlineRwd>();
        onlineRwd.Init();
        onlineRwd.gameObject.SetActive(false);

        classRwd = GetComponentInChildren<ClassRwd>();
        classRwd.Init();
        classRwd.gameObject.SetActive(false);

        landRwd = GetComponentInChildren<LandRwd>();
        landRwd.Init();
        landRwd.gameObject.SetActive(false);

        topRwd = GetComponentInChildren<TopRwd>();
        topRwd.Init();
        topRwd.gameObject.SetActive(false);

        welfareOfWorld = GetComponentInChildren<WelfareOfWorld>();
        welfareOfWorld.Init();
        welfareOfWorld.gameObject.SetActive(false);
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Opening without a type argument leaves every page hidden.
        if (args == null || args.Length < 1)
            return;
        UIActType type = (UIActType)(int)args[0];
        // An optional second argument must be a bool and is passed on as isTrue, e.g. the flag
        // from UIAct's time-window check.
        if (args.Length > 1)
            SwitchTo(type, (bool)args[1]);
        else
            SwitchTo(type);
    }

    private void SwitchTo(UIActType type, bool isTrue = false)
    {
        // Captured before the request goes out; if OnClose runs before the reply, the two values
        // differ and the callback returns early.
        int serial = openSerial;
        switch (type)
        {
            case UIActType.Sevenday:

                MonoSingleton<ActDataManager>.instance.SevenDayPresentReq(() =>
                {
                    if (serial != openSerial)
                        return;
                    sevenday.gameObject.SetActive(true);
                    sevenday.Open(this, isTrue);
                    sevenday.PlayOpenAnim(0);
                });
                break;

            case UIActType.Everyday:

                MonoSingleton<ActDataManager>.Instance().EveryDaySignInfoReq(() =>
                {
                    if (serial != openSerial)
                        return;
                    everyday.gameObject.SetActive(true);
                    if (isTrue)
                        everyday.Open(this, isTrue);
                    else
                        everyday.Open(this);
                    everyday.PlayOpenAnim(0);
                });
                break;

            case UIActType.Online:

                MonoSingleton<ActDataManager>.Instance().OnlineRewardReq(() =>
                {
                    if (serial != openSerial)
                        return;
                    onlineRwd.gameObject.SetActive(true);
                    onlineRwd.Open(this);
                    onlineRwd.PlayOpenAnim(0);
                });
                break;

            case UIActType.ClassRwd:

                MonoSingleton<ActDataManager>.instance.LevRewardReq(() =>
                {
                    if (serial != openSerial)
                        return;
                    classRwd.gameObject.SetActive(true);

                    classRwd.Open(this);
                    classRwd.PlayOpenAnim(0);
                });
                break;

            case UIActType.LandRwd:

                MonoSingleton<ActDataManager>.instance.LoginRewardReq(() =>
                {
                    if (serial != openSerial)
                        return;
                    landRwd.gameObject.SetActive(true);
                    landRwd.Open(this);
                    landRwd.PlayOpenAnim(0);
                });
                break;

            case UIActType.TopRwd:

                MonoSingleton<ActDataManager>.instance.TopRewardReq(() =>
                {
                    if (serial != openSerial)
                        return;
                    topRwd.gameObject.SetActive(true);
                    topRwd.Open(this);
                    topRwd.PlayOpenAnim(0);
                });
                break;

            case UIActType.WelfareOfWorld:
                // This is the only page without a data request, so it shows synchronously and
                // never checks openSerial.
                welfareOfWorld.gameObject.SetActive(true);
                welfareOfWorld.Open(this, isTrue);
                welfareOfWorld.PlayOpenAnim(0);
            break;
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Incremented before the pages are hidden, so any request still pending returns to a stale
        // serial and leaves its page hidden.
        openSerial++;
        sevenday.gameObject.SetActive(false);
        everyday.gameObject.SetActive(false);
        onlineRwd.gameObject.SetActive(false);
        classRwd.gameObject.SetActive(false);
        landRwd.gameObject.SetActive(false);
        topRwd.gameObject.SetActive(false);
        welfareOfWorld.gameObject.SetActive(false);
    }
}
