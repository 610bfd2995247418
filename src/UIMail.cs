/*
 * Shows the system mail list held by MailDataManager, one row per mail, cloned from a hidden
 * template in the grid and reused across refreshes. Edit mode switches rows from action buttons to
 * delete checkboxes and shows the select-all and delete bar. The allSelect and edit flags live on
 * MailDataManager, not here. Two system events keep the view in step: the data-update event
 * redraws the rows, and the check-delete event, fired by rows themselves, refreshes the delete
 * button, hint text and counter. Opening requests data, and closing calls SendToAlreadyReadMail.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMail : UIWin 
{
    UILabel tips;
    GameObject btnEdit;
    GameObject edit;
    GameObject btnDel;
    UILabel countNum;
    Transform grid;
    GameObject template;

    /// <summary>
    /// Row components cloned from template and reused across refreshes. Rows past the mail count
    /// are hidden, never removed.
    /// </summary>
    List<MailItem> Items = new List<MailItem>();

    /// <summary>
    /// The listeners added here are removed in OnDestroy.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        InitItem ();

        InitMails ();

        CSystemEventManager.AddListener (ESystemEventType.EN_MAIL_PANEL_UPDATE_DATA, OnUpdateMails);
        CSystemEventManager.AddListener(ESystemEventType.EN_MAIL_CHECK_DELETE_EVENT, CheckDeleteCallBack);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_MAIL_PANEL_UPDATE_DATA, OnUpdateMails);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_MAIL_CHECK_DELETE_EVENT, CheckDeleteCallBack);
    }

    /// <summary>
    /// Skips the refresh while the window is hidden. OnOpen redraws anyway.
    /// </summary>
    void OnUpdateMails(object o)
    {
        if(gameObject.activeInHierarchy)
            UpdateMails (true);
    }

    void InitItem()
    {
        GameObject btn = transform.FindChild ("Close").gameObject;
        // While editing, the close button first leaves edit mode; a second press closes the
        // window.
        UIEventListener.Get (btn).onClick = delegate(GameObject go) {
            if(MonoSingleton<MailDataManager>.Instance().edit)
                SetPressEdit(false);
            else
                UIManager.Instance().CloseWindow((UIWin)this);
        };

        tips = transform.FindChild ("Tips").GetComponent<UILabel>();

        btnEdit = transform.FindChild ("Top/BtnEdit").gameObject;
        edit = transform.FindChild ("Edit").gameObject;
        GameObject btnAll = transform.FindChild ("Edit/BtnAll").gameObject;
        btnDel = transform.FindChild ("Edit/BtnDel").gameObject;
        edit.SetActive (false);
        countNum = transform.FindChild ("Count").GetComponent<UILabel> ();

        UIEventListener.Get (btnEdit).onClick = delegate(GameObject go) {
            SetPressEdit(true);
        };

        // Flips allSelect and applies it to every mail, then redraws without updateAll so the
        // delete marks survive.
        UIEventListener.Get (btnAll).onClick = delegate(GameObject go) {
            MonoSingleton<MailDataManager>.Instance().allSelect = !MonoSingleton<MailDataManager>.Instance().allSelect;
            MonoSingleton<MailDataManager>.Instance().SetMailAllSelect(MonoSingleton<MailDataManager>.Instance().allSelect);
            UpdateMails(false);
        };

        UIEventListener.Get (btnDel).onClick = delegate(GameObject go) {
            // Deletion proceeds only when Utils.CheckCDWithGray allows it under a 2 s cooldown on
            // this button. CheckDeleteCallBack stops that cooldown.
            if(!Utils.CheckCDWithGray(go,2f))
            {
                return;
            }
            MonoSingleton<MailDataManager>.Instance().SendToDeleteMail();
        };
    }

    void InitMails()
    {
        // The grid's first child is the row template. It is hidden so it never shows as a mail
        // row.
        grid = transform.FindChild ("Mail/Grid");
        template = grid.GetChild (0).gameObject;
        template.SetActive (false);
    }

    protected override void OnOpen (object[] args)
    {
        base.OnOpen (args);

        // Draws the currently held list at once. A later EN_MAIL_PANEL_UPDATE_DATA event redraws
        // it.
        MonoSingleton<MailDataManager>.Instance().RequestMailData();
        UpdateMails (true);
    }

    /// <summary>
    /// Entering or leaving edit mode always clears allSelect and swaps the Edit button for the edit
    /// bar. It then redraws so row types switch between action and checkbox modes.
    /// </summary>
    void SetPressEdit(bool isBtnEdit)
    {
        MonoSingleton<MailDataManager>.Instance().allSelect = false;
        MonoSingleton<MailDataManager>.Instance().edit = isBtnEdit;

        btnEdit.SetActive (!isBtnEdit);
        edit.SetActive (isBtnEdit);

        UpdateMails (false);
    }

    /// <summary>
    /// Binds sysMailList to rows by index. If there are no more rows than mails, it walks the
    /// mails, reusing rows and cloning the template for the rest. Otherwise it walks the rows,
    /// filling the first mailCount and hiding the others. For example, 3 rows and 5 mails reuse
    /// rows 0-2 and clone rows 3-4, while 5 rows and 2 mails fill rows 0-1 and hide rows 2-4.
    /// updateAll clears delete marks and sets is_read on each mail.
    /// </summary>
    public void UpdateMails(bool updateAll)
    {
        int mailCount = MonoSingleton<MailDataManager>.Instance().sysMailList.Count;
        if (mailCount > 0) {
            tips.text = string.Empty;
        } else {
            tips.text = Config.instance.GetTextById(29411);
        }
        // Text 27009 followed by the count over a fixed 20, for example "...:7/20".
        countNum.text = string.Format("{0}:{1}/20", Config.Instance.GetTextById(27009), mailCount);

        Utils.SetButtonEanble (btnDel, mailCount > 0);
        if (Items.Count <= mailCount) {
            for (int i = 0; i < mailCount; i++) {
                SystemMail systemInfo = MonoSingleton<MailDataManager>.Instance ().sysMailList[i];
                if (systemInfo == null) {
                    continue;
                }

                systemInfo.timeInfo.UpdateDownTimeShow (false);
                if (updateAll) {
                    systemInfo.delMark = false;
                    systemInfo.mail.is_read = 1;
                }

                MailItem item;
                if (i < Items.Count) {
                    item = Items [i];
                    item.gameObject.SetActive (true);
                } else {
                    // The template is active only while it is cloned, so the copy starts active.
                    // The clone is named by its index.
                    template.SetActive (true);
                    GameObject go = NGUITools.AddChild (grid.gameObject, template);
                    template.SetActive (false);
                    go.name = i.ToString ();

                    item = go.GetComponent<MailItem> ();
                    Items.Add (item);
                }

                item.Init ();
                item.Open (this);
                item.Content = systemInfo.mail.content;
                item.Time = MonoSingleton<MailDataManager>.Instance().GetMailDownTimeStr (systemInfo.timeInfo.timeType, systemInfo.timeInfo.curTimeNum);
                SetMailState (systemInfo, item);
                SetButtonShow (systemInfo, item);
            }
        } else {
            for (int i = 0; i < Items.Count; i++) {
                MailItem item = Items [i];
                if (i < mailCount) {
                    SystemMail systemInfo = MonoSingleton<MailDataManager>.Instance ().sysMailList[i];
                    if (systemInfo == null) {
                        continue;
                    }

                    systemInfo.timeInfo.UpdateDownTimeShow (false);
                    if (updateAll) {
                        systemInfo.delMark = false;
                        systemInfo.mail.is_read = 1;
                    }

                    item.gameObject.SetActive (true);
                    item.Init ();
                    item.Open (this);
                    item.Content = systemInfo.mail.content;
                    item.Time = MonoSingleton<MailDataManager>.Instance().GetMailDownTimeStr (systemInfo.timeInfo.timeType, systemInfo.timeInfo.curTimeNum);
                    SetMailState (systemInfo, item);
                    SetButtonShow (systemInfo, item);
                } else {
                    item.gameObject.SetActive (false);
                }
            }
        }

        // Re-lays out the grid after rows were shown, hidden or added.
        grid.GetComponent<UIGrid> ().Reposition ();
    }

    /// <summary>
    /// Attachments decide first, then a positive sender_id, then plain mail. Edit mode maps
    /// attachment mail to GET_PACK and everything else to CHECK. Outside edit mode the types are
    /// ATTACH, ENEMY or NONE.
    /// </summary>
    void SetMailState(SystemMail systemInfo, MailItem item)
    {
        if (systemInfo.mail.mail_attach.Count > 0) {
            if(MonoSingleton<MailDataManager>.Instance().edit) {
                item.type = MailUnitType.EN_MAIL_UNIT_GET_PACK;
            } else {
                item.type = MailUnitType.EN_MAIL_UNIT_ATTACH;
            }
        } else if (systemInfo.mail.sender_id > 0) {
            if (MonoSingleton<MailDataManager>.Instance ().edit) {
                item.type = MailUnitType.EN_MAIL_UNIT_CHECK;
            } else {
                item.type = MailUnitType.EN_MAIL_UNIT_ENEMY;
            }
        } else if(MonoSingleton<MailDataManager>.Instance().edit) {
            item.type = MailUnitType.EN_MAIL_UNIT_CHECK;
        } else {
            item.type = MailUnitType.EN_MAIL_UNIT_NONE;
        }
    }

    /// <summary>
    /// Shows either the labelled action button or the delete checkbox for the row's type. Assigning
    /// onClick replaces the handler left by the previous refresh. The handler reads item.type at
    /// click time, not at binding time.
    /// </summary>
    void SetButtonShow(SystemMail systemInfo, MailItem item)
    {
        switch(item.type)
        {
            case MailUnitType.EN_MAIL_UNIT_NONE:
                item.BtnCharge.SetActive(false);
                item.Check.SetActive(false);
                break;
            case MailUnitType.EN_MAIL_UNIT_ATTACH:
                item.BtnCharge.SetActive(true);
                item.Check.SetActive(false);
                item.BtnChargeName = Config.Instance.GetTextById(27004);
                break;
            case MailUnitType.EN_MAIL_UNIT_ENEMY:
                item.BtnCharge.SetActive(true);
                item.Check.SetActive(false);
                item.BtnChargeName = Config.Instance.GetTextById(27005);
                break;
            case MailUnitType.EN_MAIL_UNIT_GET_PACK:
                item.BtnCharge.SetActive(true);
                item.Check.SetActive(false);
                item.BtnChargeName = Config.Instance.GetTextById(27010);
                break;
            case MailUnitType.EN_MAIL_UNIT_CHECK:
                item.BtnCharge.SetActive(false);
                item.Check.SetActive(true);
                // The row mark mirrors delMark, and any unmarked row clears allSelect. The event
                // then has CheckDeleteCallBack update the delete button, once per checkbox row on
                // each refresh.
                if(systemInfo.delMark)
                {
                    item.Mark = true;
                }
                else
                {
                    item.Mark = false;
                    MonoSingleton<MailDataManager>.Instance().allSelect = false;
                }
                CSystemEventManager.Invoke(ESystemEventType.EN_MAIL_CHECK_DELETE_EVENT, null);
                break;
        }

        UIEventListener.Get(item.BtnCharge).onClick = delegate(GameObject go) {
            switch(item.type)
            {
                case MailUnitType.EN_MAIL_UNIT_ATTACH:
                    // When equipment is full, tip 16001 offers the sale window instead of opening
                    // the attachment.
                    if(Equip.CheckFull())
                    {
                        UITipManager.Instance().ShowTip(16001,delegate(bool sure) {
                            if(sure)
                                UIManager.Instance().OpenWindow(WinID.UISale,null,UISaleType.Equips);
                        });
                    }
                    else
                    {
                        OpenAttachGoods(systemInfo);
                    }
                    break;
                case MailUnitType.EN_MAIL_UNIT_ENEMY:
                    break;
                case MailUnitType.EN_MAIL_UNIT_GET_PACK:
                    // HeroDataManager.CheckAdd(1) must pass before the goods window opens.
                    if(!MonoSingleton<HeroDataManager>.instance.CheckAdd(1))
                        return;
                    OpenAttachGoods(systemInfo);
                    break;
            }
        };

        // The checkbox handler is bound only in CHECK mode. It toggles delMark and applies the
        // same mark, allSelect and event rules as above.
        if(item.type == MailUnitType.EN_MAIL_UNIT_CHECK)
        {
            UIEventListener.Get(item.Check).onClick = delegate(GameObject go) {
                systemInfo.delMark = !systemInfo.delMark;
                if(systemInfo.delMark)
                {
                    item.Mark = true;
                }
                else
                {
                    item.Mark = false;
                    MonoSingleton<MailDataManager>.Instance().allSelect = false;
                }
                CSystemEventManager.Invoke(ESystemEventType.EN_MAIL_CHECK_DELETE_EVENT, null);
            };
        }
    }

    /// <summary>
    /// Packs each attachment as [good_id, good_num] for the UIGoods window. Only a true bool reply
    /// calls RequestGetAttachData for this mail_id; a null reply is ignored.
    /// </summary>
    void OpenAttachGoods(SystemMail systemInfo)
    {
        List<int[]> goodsData = new List<int[]>();
        for(int i = 0; i < systemInfo.mail.mail_attach.Count; i++)
        {
            int[] temp = new int[2];
            temp[0] = systemInfo.mail.mail_attach[i].good_id;
            temp[1] = systemInfo.mail.mail_attach[i].good_num;
            goodsData.Add(temp);
        }
        ShowBagOpenInfo showInfo = new ShowBagOpenInfo(goodsData, 27011, 0, 27010, systemInfo.mail.mail_id, 0, true);
        UIManager.Instance().OpenWindow(WinID.UIGoods, (object message) => {
            if(message == null)
                return;
            bool getAttach = (bool)message;
            if(getAttach)
            {
                MonoSingleton<MailDataManager>.Instance().RequestGetAttachData(systemInfo.mail.mail_id);
            }
        }, showInfo);
    }

    /// <summary>
    /// Stopping the cooldown first lets SetButtonEanble set the delete button's state: enabled only
    /// while some mail is marked. The hint text and counter are refreshed with the same rules as
    /// UpdateMails.
    /// </summary>
    void CheckDeleteCallBack(object obj)
    {
        Utils.StopCDWithGray (btnDel);
        //保证删除按钮默认状态正确
        if (MonoSingleton<MailDataManager>.Instance().JudgeMailHaveCheckDelete()) {
            Utils.SetButtonEanble(btnDel, true);
        } else {
            Utils.SetButtonEanble(btnDel, false);
        }

        int mailCount = MonoSingleton<MailDataManager>.Instance().sysMailList.Count;
        if (mailCount > 0) {
            tips.text = string.Empty;
        } else {
            tips.text = Config.instance.GetTextById(29411);
        }
        countNum.text = string.Format("{0}:{1}/20", Config.Instance.GetTextById(27009), mailCount);
    }

    protected override void OnClose ()
    {
        base.OnClose ();

        MonoSingleton<MailDataManager> .Instance().SendToAlreadyReadMail();
    }
}
