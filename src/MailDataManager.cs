/*
 * Keeps the client's list of system mails in step with the server and drives the mail window's
 * red-dot tip. TimeInfo works out each mail's remaining lifetime from its create time, its maximum
 * lifetime and the server clock. Init registers network handlers. The list response replaces the
 * local list, and later new-mail, delete and attachment responses edit it in place and raise panel
 * or tip updates. The Send and Request methods build outgoing messages from each mail's delMark
 * and is_read fields. SystemMail pairs a server record with its delete mark and TimeInfo.
 */
using UnityEngine;
using Sellelio.Common;
using Sellelio.Common.UI;
using cmd;
using Sellelio.Resource;
using Sellelio.Common.Utility;
using System.Collections.Generic;
using Sellelio.UI;
using Sellelio.Unity.Net.Client;
using HeroEraProto;

/// <summary>
/// All times are in seconds. Remaining time is recomputed from the server clock each time it is
/// read, not counted down.
/// </summary>
public class TimeInfo
{
    public int maxTime = 0;             // 最大存留时间
    public int createTime = 0;         // 创建时间
    private long cutDownTime = 0;        // 剩余存留时间
    public TimeType timeType = new TimeType();          // 时间显示类型
    public int curTimeNum = 0;              // 显示的时间数量
    private const int ONE_DAY_TIME = 86400;    // 一天86400 秒
    private const int ONE_HOUR_TIME = 3600;    // 一小时3600 秒
    private const int ONE_MINUTE_TIME = 60;    // 一分钟60 秒

    public void InitMailBaseInfo(bool haveGoods,int cTime)
    {
        if (haveGoods)
        {
            // A mail with attachments lasts 14 × 86400 = 1,209,600 seconds, and one without lasts
            // 7 × 86400 = 604,800 seconds.
            maxTime = ONE_DAY_TIME * 14;
        }
        else
        {
            maxTime = ONE_DAY_TIME * 7;
        }
        createTime = cTime;
    }

    // 当前剩余时间
	public long CurrentDownTime {
         get 
        { 
            // Remaining time is maxTime + createTime − now. For example, created at 1000 with
            // maxTime 604800 and now 5000 gives 600800 seconds. Negative results are clamped to 0.
            this.cutDownTime = this.maxTime + (this.createTime - (int)TimeMgr.Instance.CurrentServerSecond);
            this.cutDownTime = this.cutDownTime <= 0 ? 0 : this.cutDownTime;
            return this.cutDownTime;
        }
	}

    /// 根据剩余时间，返回剩余时间显示类型 和 时间数量
    public void UpdateDownTimeShow(bool haveSecondMark)
    {
        // With haveSecondMark, values are set only below 60 seconds; at 60 or more the previous
        // type and count stay. Without it, the result is whole minutes under an hour (3599 gives
        // 59 MINUTE, and under 60 gives 0 MINUTE), whole hours under a day (7200 gives 2 HOUR), or
        // else whole days (200000 gives 2 DAY).
        int time = (int)this.CurrentDownTime;

        if (haveSecondMark)
        {
            if (time < ONE_MINUTE_TIME)
            {
                this.curTimeNum = time;
                this.timeType = TimeType.SECOND;
            }
        }
        else
        {
            if (time < ONE_HOUR_TIME)
            {
                this.curTimeNum = time / ONE_MINUTE_TIME;
                this.timeType = TimeType.MINUTE;
            }
            else if (time < ONE_DAY_TIME)
            {
                this.curTimeNum = time / ONE_HOUR_TIME;
                this.timeType = TimeType.HOUR;
            }
            else if (time >= ONE_DAY_TIME)
            {
                this.curTimeNum = time / ONE_DAY_TIME;
                this.timeType = TimeType.DAY;
            }
        } 
    }

}

public class MailDataManager : MonoSingleton<MailDataManager>
{
    public List<SystemMail> sysMailList = new List<SystemMail>();            // 系统邮件
    public bool edit = false;                    // 编辑状态下
    public bool allSelect = false;               // 全选状态下

    /// <summary>
    /// Set only once a list of mail_type 1 arrives. After that, RequestMailData sends nothing more
    /// for the lifetime of this manager.
    /// </summary>
    private bool requested = false;

	protected override void Init()
	{
        // Each handler is keyed by a pair of message IDs. The delete, attachment and send requests
        // use the same pairs as their responses registered here.
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(22, 1, new MsgHandle(this.InitMailsCallBack));
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(22, 3, new MsgHandle(this.NoReadMailCountCallBack));
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(22, 4, new MsgHandle(this.NewMailDataCallBack));
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(22, 5, new MsgHandle(this.DeleteMailCallBack));
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(22, 7, new MsgHandle(this.GetAttachDataCallBack));
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(22, 8, new MsgHandle(this.SendResultCallBack));
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(22, 11, new MsgHandle(this.SendNumCallBack));
        
	}

    // 更新 邮件 数据 
    private void UpdateMailListData(List<MailSystem> systemMailList)
    {
        // Mails whose remaining time is already 0 are dropped. Nothing checks for IDs already in
        // the list, so a repeated mail is appended again.
        for (int i = 0; i < systemMailList.Count; i++)
        {
            SystemMail tempSys = new SystemMail();
            tempSys.mail = systemMailList[i];
            tempSys.timeInfo.InitMailBaseInfo((tempSys.mail.mail_attach.Count > 0),tempSys.mail.create_time);
            if (tempSys.timeInfo.CurrentDownTime <= 0)
            {
                continue;
            }
            sysMailList.Add(tempSys);
        }
    }

    /// 初始化 邮件 数据 
    private void InitMailsCallBack(ProtobufCommand comm)
    {
        // Lists of any other mail_type are ignored. An accepted list fully replaces the local one
        // before the panel is told to refresh.
        MailListStoC socket = (MailListStoC)comm.Object;
        if (socket.mail_type == 1)
        {
            requested = true;
            sysMailList.Clear();
            UpdateMailListData(socket.mail_system);
            CSystemEventManager.Invoke(ESystemEventType.EN_MAIL_PANEL_UPDATE_DATA);
        }    
    }

    // 发送消息
    private void SendResultCallBack(ProtobufCommand comm)
    {
        MailSendCtoS socket = (MailSendCtoS)comm.Object;
    }

    private void SendNumCallBack(ProtobufCommand comm)
    {
        MailUpdateNumToC socket = (MailUpdateNumToC)comm.Object;
    }

    // 新邮件红点
    private void NoReadMailCountCallBack(ProtobufCommand comm)
    {
        MailNoReadStoC socket = (MailNoReadStoC)comm.Object;
        CheckMailTipCondition(socket.num);
    }

    // 新邮件
    private void NewMailDataCallBack(ProtobufCommand comm)
    {
        // A new mail only re-evaluates the red dot. It does not raise the panel update event.
        MailOneStoC socket = (MailOneStoC)comm.Object;
        UpdateMailListData(socket.mail_system);
        CheckMailTipCondition();
    }

    // 删除邮件结果
    private void DeleteMailCallBack(ProtobufCommand comm)
    {
        MailDeleteStoC socket = (MailDeleteStoC)comm.Object;
        // Every returned ID is removed before a single panel update is raised.
        for (int i = 0; i < socket.mail_id.Count; i++ )
        {
            DeleSystemMail(socket.mail_id[i]);
        }  
         
        CSystemEventManager.Invoke(ESystemEventType.EN_MAIL_PANEL_UPDATE_DATA);
    }

    // 领取邮件中物品
    private void GetAttachDataCallBack(ProtobufCommand comm)
    {
        MailGetAttachCtoS socket = (MailGetAttachCtoS)comm.Object;
        // Attachments are cleared on the list's own SystemMail object, so the change is visible to
        // the panel. The success tip is shown whether or not the ID matched.
        if (socket.mail_id > 0)
        {
            SystemMail sysM = FindSystemMailByMailID(socket.mail_id);
            if (sysM != null)
            {
                sysM.mail.mail_attach.Clear();
            }
        }

        // 领取附赠物，成功提示
        UITipManager.Instance().ShowTip(22002);
        CSystemEventManager.Invoke(ESystemEventType.EN_MAIL_PANEL_UPDATE_DATA);
    }

    //  发送 删除
    public void SendToDeleteMail()
    {
        // Only mails with delMark set are collected, and nothing is sent when none are. The local
        // list changes only when DeleteMailCallBack receives the server's answer.
        MailDeleteCtoS mailDele = new MailDeleteCtoS();
        mailDele.mail_type = 1;
        for (int i = 0; i < sysMailList.Count; i++)
        {
            if (sysMailList[i].delMark)
            {
                mailDele.mail_id.Add(sysMailList[i].mail.mail_id);
            }
        }
        if (mailDele.mail_id.Count != 0)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessage<MailDeleteCtoS>(mailDele, 22, 5);
        }
    }

    // 已读
    public void SendToAlreadyReadMail()
    {
        // Unread mails are collected, but their local is_read values are not changed here.
        MailReadCtoS socket = new MailReadCtoS();
        for (int i = 0; i < sysMailList.Count; i++)
        {
            if (sysMailList[i].mail.is_read == 0)
            {
                socket.mail_id.Add(sysMailList[i].mail.mail_id);
            }
        }
        if (socket.mail_id.Count != 0)
        {
            socket.mail_type = 1;
            MonoSingleton<CNetworkManager>.Instance().SendMessage<MailReadCtoS>(socket, 22, 6);
        }
    }

    // 发送消息
    public void SendToServerSendMail(MailSendCtoS sendMail)
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessage<MailSendCtoS>(sendMail, 22, 8);
    }

    // 请求 邮件 数据 
    public void RequestMailData()
    {
        // Until the list response arrives, every call sends a fresh request.
        if (requested == true)
        {
            return;
        }
        MailRequestListCtoS list = new MailRequestListCtoS();
        list.mail_type = 1;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<MailRequestListCtoS>(list, 22, 9);
    }

    /// 请求领取附件
    public void RequestGetAttachData(int mailID)
    {
        MailGetAttachCtoS socket = new MailGetAttachCtoS();
        socket.mail_id = mailID;

        MonoSingleton<CNetworkManager>.Instance().SendMessage<MailGetAttachCtoS>(socket, 22, 7);
    }

    // 删除系统邮件
    private void DeleSystemMail(int mailID)
    {      
        // Afterwards the red dot is re-evaluated from whatever unread mails remain.
        for(int i = 0; i < sysMailList.Count; i++)
        {
            if (sysMailList[i].mail.mail_id == mailID)
            {
                sysMailList.RemoveAt(i);
            }
        }
        CheckMailTipCondition();
    }

    // 返回邮件 剩余时间 字符串
   public string GetMailDownTimeStr(TimeType showType, int downTimeNum)
    {
        // Only MINUTE, HOUR and DAY have a configured text, each formatted with the count as {0}.
        // Any other type, including SECOND, returns an empty string.
        string downTimeStr = string.Empty;
        switch (showType)
        {
            case TimeType.MINUTE:
                downTimeStr = string.Format(Config.Instance.GetTextById(27006), downTimeNum);
                break;
            case TimeType.HOUR:
                downTimeStr = string.Format(Config.Instance.GetTextById(27007), downTimeNum);
                break;
            case TimeType.DAY:
                downTimeStr = string.Format(Config.Instance.GetTextById(27008), downTimeNum);
                break;

        }

        return downTimeStr;
    }

   // 设置全选状态 
   public void SetMailAllSelect(bool selectAll)
   {
       // Only mails without attachments are marked or unmarked. Mails that still hold attachments
       // keep their current delMark.
       for (int i = 0; i < sysMailList.Count; i++)
       {
           if (sysMailList[i].mail.mail_attach.Count == 0)
           {
               sysMailList[i].delMark = selectAll;    // 标记为可删除状态
           }
       }

       CSystemEventManager.Invoke(ESystemEventType.EN_MAIL_CHECK_DELETE_EVENT);
   }

   // 判断该页是否有被标记删除的邮件
   public bool JudgeMailHaveCheckDelete()
   {
       for (int i = 0; i < sysMailList.Count; i++)
       {
           if (sysMailList[i].delMark)
           {
               return true;
           }
       }
       return false;
   }

   // 判断邮件是否已满
   public bool JudgeMailIsFull()
   {
       // Full means 20 or more stored mails.
       return sysMailList.Count >= 20;
   }

    // 根据邮件ID ，找到被点击查看的邮件（指针指向原始对象）
    private SystemMail FindSystemMailByMailID(int mailID)
   {
       // Returns the list's own object rather than a copy, so edits through it change the stored
       // mail. Returns null when no ID matches.
       for (int i = 0; i < this.sysMailList.Count; i++)
       {
           if (sysMailList[i].mail.mail_id == mailID)
           {
              return sysMailList[i];
           }
       }
       return null;
   }

    /// 上线后，有邮件显示红点
    private void CheckMailTipCondition()
    {
        // The tip is on as soon as one unread mail is found.
        bool tipFlag = false;

        foreach (var mail in this.sysMailList)
        {
            if (mail.mail.is_read == 0)
            {
                tipFlag = true;
                break;
            }
        }
        ModelView.ShowTip(WinID.UIMail, tipFlag);
    }

    // 有新邮件 邮件界面的红点显示
    private void CheckMailTipCondition(int mailNum)
    {
        // An empty local list, such as before the list has loaded, falls back to the server's
        // unread count. Otherwise the count is ignored and the tip is worked out from the local
        // mails.
        if (this.sysMailList.Count == 0)
        {
            ModelView.ShowTip(WinID.UIMail, mailNum > 0 ? true : false);
        }
        else
        {
            CheckMailTipCondition();
        }
    }
}

public class SystemMail
{
    public MailSystem mail = null;                      // 系统 邮件 
    public bool delMark = false;                        // 可删除标记
    public TimeInfo timeInfo = new TimeInfo();            //剩余时间信息
}
