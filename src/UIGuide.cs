/*
 * Guide menu: buttons, each a child named by an EGuide value, labelled from config text and routed
 * to other windows or actions on click. InitItem walks the indices from 0 up to Count, labels each
 * existing child by its enum value and gives every one the same click handler. OnClickGuideEvent
 * turns the clicked object's name back into the enum to choose the action. On open, every child
 * WinItem is opened with this window as parent, and the download-resources button is disabled.
 */
using System;
using UnityEngine;

public class UIGuide : UIWin
{
    /// <summary>
    /// Because 5 is set explicitly, the values run 0, 1, 2, 3 and then 5 to 8, with Count equal to
    /// 9. The value 4 has no member.
    /// </summary>
    enum EGuide
    {
        EN_GUIDE_DOWNLOAD_RES,
        EN_GUIDE_HERO_MAP,
        EN_GUIDE_RANK,
        EN_GUIDE_NOTICE,
        EN_GUIDE_OFFICAL_INFO = 5,
        EN_GUIDE_CREDIT,
        EN_GUIDE_SOUND_SETTING,
        EN_GUIDE_LOGIN_GAME,
        Count
    }

    protected override void OnInit()
    {
        InitItem();
    }

    private void InitItem()
    {
        GameObject closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = go => UIManager.Instance().CloseWindow(this);

        // Children are looked up by their decimal index as the name, and missing ones are skipped,
        // so the hierarchy decides which buttons exist. For example, a child named "4" matches no
        // member, so it gets an empty label but still gets the click handler.
        for (int i = 0, n = (int)EGuide.Count; i < n; i++)
        {
            Transform child = transform.Find(i.ToString());
            if (child == null)
            {
                continue;
            }
            GameObject go = child.gameObject;
            UILabel label = go.transform.FindChild("Label").GetComponent<UILabel>();
            if (label == null)
            {
                return;
            }
            EGuide egude = (EGuide)i;
            switch (egude)
            {
                case EGuide.EN_GUIDE_DOWNLOAD_RES:
                    label.text = Config.Instance.GetTextById(11039);
                    break;
                case EGuide.EN_GUIDE_NOTICE:
                    label.text = Config.Instance.GetTextById(29004);
                    break;
                case EGuide.EN_GUIDE_RANK:
                    label.text = Config.Instance.GetTextById(29005);
                    break;
                case EGuide.EN_GUIDE_HERO_MAP:
                    label.text = Config.Instance.GetTextById(29006);
                    break;
                case EGuide.EN_GUIDE_SOUND_SETTING:
                    label.text = Config.Instance.GetTextById(29007);
                    break;
                case EGuide.EN_GUIDE_OFFICAL_INFO:
                    // Besides getting its label, the official-info button is passed to
                    // Utils.SetButtonEanble with false. OnClickGuideEvent still has a case for it.
                    Utils.SetButtonEanble(go,false);
                    label.text = Config.Instance.GetTextById(29008);
                    break;
                case EGuide.EN_GUIDE_CREDIT:
                    label.text = Config.Instance.GetTextById(29010);
                    break;
                case EGuide.EN_GUIDE_LOGIN_GAME:
                    label.text = Config.Instance.GetTextById(29011);
                    break;
                default:
                    label.text = string.Empty;
                    break;
            }
            UIEventListener.Get(go).onClick = OnClickGuideEvent;
        }
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        foreach (Transform child in transform)
        {
            var w = child.GetComponent<WinItem>();
            if (w)
            {
                w.Open(this);
            }
        }
        UpdateDisplay();

    }

    /// <summary>
    /// Disables the button named "0", the download-resources entry. It runs on open and again after
    /// a download is started.
    /// </summary>
    public void UpdateDisplay()
    {
        GameObject goAaaa = transform.FindChild("0").gameObject;
        Utils.SetButtonEanble(goAaaa, false);    
    }

    void OnClickGuideEvent(GameObject go)
    {
        // Enum.Parse accepts the numeric name, so "6" gives EN_GUIDE_CREDIT and "4" gives an
        // undefined value that falls to default. A name that is neither an integer nor a member
        // name throws.
        EGuide e = (EGuide)Enum.Parse(typeof(EGuide), go.name);
        switch (e)
        {
            case EGuide.EN_GUIDE_LOGIN_GAME:
                // Relogin only proceeds when the confirmation answers true, and the window is
                // closed before Main.ReLogin is called.
                UITipManager.Instance().ShowTip(27007,(ok)=>
                {
                    if(!ok)
                    {
                        return;
                    }
                    UIManager.Instance().CloseWindow(this);
                    Main.ReLogin();
                });
                break;
            case EGuide.EN_GUIDE_HERO_MAP:
                UIManager.Instance().OpenWindow(WinID.UIHeroMap);
                break;
            case EGuide.EN_GUIDE_DOWNLOAD_RES:
                UILoadPackage.LoadWithReward(false);
                UpdateDisplay();
                break;
            case EGuide.EN_GUIDE_CREDIT:
                UIManager.Instance().OpenWindow(WinID.UICredits);
                break;
            case EGuide.EN_GUIDE_NOTICE:
                UIManager.Instance().OpenWindow(WinID.UINotice);
                break;
            case EGuide.EN_GUIDE_OFFICAL_INFO:
                UITipManager.Instance().ShowTip(11102);
                break;
            case EGuide.EN_GUIDE_RANK:
                UIManager.Instance().OpenWindow(WinID.UITop);
                break;
            case EGuide.EN_GUIDE_SOUND_SETTING:
                UIManager.Instance().OpenWindow(WinID.UISound);
                break;
            default:
                break;
        }
    }
}
