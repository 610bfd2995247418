/*
 * Runs the chat window: a fixed pool of 40 HTML rows shows the chat data manager's message list,
 * and an input box previews the typed text with faces. Text from the input and from messages goes
 * through ChangeText, which escapes spaces and angle brackets and turns [name] tokens into face
 * images. Face picks arrive as events and are appended to the input. Sending requires a minimum
 * league level and is blocked for ten seconds after each send. New-message events rebuild the rows
 * only while the window is active. Each row positions itself above the previous row when its
 * content changes.
 */
using System.Collections.Generic;
using HeroEraProto;
using Sellelio.Common.Utils;
using UnityEngine;
using System.Text;
using System.Text.RegularExpressions;
using System;

public class UIChat : UIWin
{
    /// <summary>
    /// Static flag that is set to true in OnOpen and back to false in OnClose.
    /// </summary>
    public static bool opened = false;

    /// <summary>
    /// Size of the message row pool. UpdateData fills one row per message.
    /// </summary>
    private const int Num = 40;

    private UIAtlas face;

    private UIInput input;

    private GameObject defText;

    private NGUIHTML inHtml;

    private GameObject btnSend;

    private LeagueBasicInfo myInfo;

    private int limitLev;

    /// <summary>
    /// Row pool filled by InitChats. UpdateData puts the last message of the list in slot 0.
    /// </summary>
    private NGUIHTML[] htmls = new NGUIHTML[Num];

    /// <summary>
    /// Reused buffer for ChangeText. It is cleared at the start of each call.
    /// </summary>
    private StringBuilder strResult = new StringBuilder();

    private BoxCollider templateBox;

    private bool waiting;           // 发送冷却

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitChats();
        CSystemEventManager.AddListener(ESystemEventType.NewMessage, UpdateMessage);
        CSystemEventManager.AddListener(ESystemEventType.IconFaceInput, IconFaceInfo);
        CSystemEventManager.AddListener(ESystemEventType.WordFaceInput, WordFaceInfo);
    }

    private void InitItem()
    {
        GameObject btnClose = transform.FindChild("Left/Panel/BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = delegate
        {
            UIManager.Instance().CloseWindow(this);
        };

        // The minimum league level needed to send a message, read from the system level table.
        limitLev = Config.instance.GetColumn<int>(Config.Table.SystemLev, 18, PID.Level);

        // 各元素
        face = Resources.Load("Atlas/ui_face_atlas", typeof(UIAtlas)) as UIAtlas;
        // If the atlas is missing, setup stops here, and the input, friend, face and send buttons
        // are not wired.
        if (face == null)
        {
            Main.LogError("表情图集找不到！");
            return;
        }
        myInfo = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo;
        defText = transform.FindChild("Left/Panel/Input/Default").gameObject;
        inHtml = transform.FindChild("Left/Panel/Input/Show/Html").GetComponent<NGUIHTML>();
        input = transform.FindChild("Left/Panel/Input").GetComponent<UIInput>();
        // onSubmit keeps the placeholder, the send button and the preview in step with the text.
        // Face events and the send button also call it directly to refresh.
        input.onSubmit = str =>
        {
            if (string.IsNullOrEmpty(str))
            {
                defText.SetActive(true);
                Utils.SetButtonEanble(btnSend, false);
                inHtml.html = string.Empty;
            }
            else
            {
                defText.SetActive(false);
                Utils.SetButtonEanble(btnSend, true);
                // The preview goes through ChangeText, so face tokens show as images before
                // sending.
                inHtml.html = string.Format("<p align=left><font face={0} size=30 >{1}</p>", "Arial", ChangeText(str));
            }
        };

        // 聊天设置
        GameObject btnFriend = transform.FindChild("Left/Panel/BtnFriend").gameObject;
        UIEventListener.Get(btnFriend).onClick = delegate
        {
            UIManager.Instance().OpenWindow(WinID.UIFriend, null, UIFriendType.Friend);
        };

        GameObject btnFace = transform.FindChild("Left/Panel/BtnFace").gameObject;
        UIEventListener.Get(btnFace).onClick = delegate
        {
            UIManager.Instance().OpenWindow(WinID.UIFace);
        };

        btnSend = transform.FindChild("Left/Panel/BtnSend").gameObject;
        UIEventListener.Get(btnSend).onClick = delegate
        {
            // While the ten-second cooldown from SendCD is running, a tip is shown and nothing is
            // sent.
            if (waiting)
            {
                UITipManager.Instance().ShowTip(37091);
                return;
            }

            if (myInfo.league_level < limitLev)
            {
                UITipManager.Instance().ShowTip(23001, null, null, null, null, 3.0f, limitLev);
                return;
            }

            var sendMessage = new ChatMsgCtoS();
            sendMessage.nChannel = 1;  // 频道在服务器判断
            sendMessage.szReceiver = myInfo.league_name;
            var text = input.text;
            // Illegal words in the typed text are replaced before it is placed in the message.
            Config.instance.ContainAndReplaceIllegalString(ref text);
            sendMessage.szContent = text;
            MonoSingleton<ChatDataManager>.Instance().SendChatDataToServer(sendMessage);
            input.text = string.Empty;
            // Calling onSubmit with an empty string restores the placeholder, disables the send
            // button and clears the preview.
            input.onSubmit(string.Empty);
            // The cooldown starts after the input is cleared, so the button stays disabled until
            // Wait runs.
            SendCD();
        };
    }

    private void InitChats()
    {
        Transform root = transform.FindChild("Left/Panel/Content/Root");
        Transform template = transform.FindChild("Left/Panel/Content/Root/Html");
        templateBox = template.GetComponent<BoxCollider>();

        // The loop below reads children 0 to Num - 1 of root, so root must hold at least Num
        // children.
        Utils.CopyFixNumChild(root, Num);

        for (int i = 0; i < Num; i++)
        {
            Transform trans = root.GetChild(i);
            var html = trans.GetComponent<NGUIHTML>();
            htmls[i] = html;
        }
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        MonoSingleton<FriendDataManager>.Instance().RequstFriendList();
        MonoSingleton<FriendDataManager>.Instance().RequstBlackList();
        MonoSingleton<FriendDataManager>.Instance().RequstApplyList();
        opened = true;
        UpdateData();
        if (string.IsNullOrEmpty(input.text))
        {
            defText.SetActive(true);
            Utils.SetButtonEanble(btnSend, false);
        }
        else
        {
            defText.SetActive(false);
            Utils.SetButtonEanble(btnSend, true);
        }
    }

    private void UpdateMessage(object obj)
    {
        if (!gameObject.activeInHierarchy) return;

        UpdateData();
    }

    private void UpdateData()
    {
        List<ChatMsgStoC> tmp = MonoSingleton<ChatDataManager>.Instance().chatList;
        // An empty list returns before anything else runs, leaving every row as it was.
        if (tmp.Count <= 0) return;

        var max = tmp.Count - 1;
        for (var i = max; i >= 0; i--)
        {
            // Rows are filled in reverse. With 3 messages, tmp[2] goes to slot 0, tmp[1] to slot 1
            // and tmp[0] to slot 2.
            var curIndex = max - i;
            var html = htmls[curIndex];
            html.gameObject.SetActive(true);

            var msg = tmp[i];
            // The sender's name link is underlined only in other players' messages. Both forms put
            // the sender uid in the href and pass name and content through the escaping helpers.
            if (myInfo.league_id == msg.uidSender)
            {
                html.html = string.Format("<p align=left><font face={0} size=20 ><font color=yellow><a href='{1}'>{2}:</a></font></p>\r\n                " +
                    "<p align=left><font size=10 >&nbsp;</p>\r\n                " +
                        "<p align=left><font size=26 ><font color=white>&nbsp;&nbsp;{3}</font></font></p>", "Arial", msg.uidSender,
                        SpecialText(msg.szSender ?? string.Empty), ChangeText(msg.szContent)) + "<br/><img src='ui_face_atlas/separator'>";
            }
            else
            {
                html.html = string.Format("<p align=left><font face={0} size=20 ><font color=yellow><a href='{1}'><u>{2}:</u></a></font></p>\r\n                " +
                        "<p align=left><font size=10 >&nbsp;</p>\r\n                " +
                        "<p align=left><font size=26 ><font color=white>&nbsp;&nbsp;{3}</font></font></p>", "Arial", msg.uidSender,
                        SpecialText(msg.szSender ?? string.Empty), ChangeText(msg.szContent)) + "<br/><img src='ui_face_atlas/separator'>";
            }
            // The clicked href is split on '.', and its first part is parsed as a league id.
            // Clicking your own name does nothing; any other id opens the player info window with
            // that message's sender name.
            html.onLinkClick = text =>
            {
                var splitString = text.Split('.');
                int leagueId;
                if (int.TryParse(splitString[0], out leagueId))
                {
                    if (leagueId == myInfo.league_id)
                    {
                        return;
                    }
                    string leagueName = msg.szSender;
                    UIManager.Instance().OpenWindow(WinID.UIPlayerInfo, null, leagueId, leagueName);
                }
            };

            // Runs when the row's HTML changes. It first forces the collider to a width of 500
            // centred at x 250, then uses the collider sizes to stack this row.
            html.OnChanged = () =>
                {
                    var curBox = html.GetComponent<BoxCollider>();
                    curBox.center = new Vector3(250f, curBox.center.y, 0f);
                    curBox.size = new Vector3(500f, curBox.size.y, 0f);
                    if (curIndex > 0)
                    {
                        var preHtml = htmls[curIndex - 1];
                        var preBox = preHtml.GetComponent<BoxCollider>();
                        // Places this row just above the previous slot's row, 10 units apart. The
                        // y offset adds half of each height, corrects for each collider's centre,
                        // and adds the previous row's y.
                        html.transform.localPosition = new Vector3(-250f,
                            (curBox.size.y + preBox.size.y) / 2.0f - curBox.center.y + preBox.center.y + preHtml.transform.localPosition.y + 10,
                            0);
                    }
                    else
                    {
                        // Slot 0, the last message in the list, is anchored at y -200, and every
                        // other row stacks upward from it.
                        html.transform.localPosition = new Vector3(-250f, -200f, 0);
                    }
                };
        }

        // Slots beyond the message count are hidden so rows from a longer earlier list do not stay
        // visible.
        for (var i = tmp.Count; i < htmls.Length; i++)
        {
            htmls[i].gameObject.SetActive(false);
        }
    }

    // 图像表情
    private void IconFaceInfo(object obj)
    {
        if (!gameObject.activeInHierarchy) return;

        var spriteName = obj as string;
        // The sprite name is wrapped in brackets so that ChangeText recognises it as a face token
        // in the preview.
        input.text += string.Format("[{0}]", spriteName);
        input.onSubmit(input.text);
    }

    // 文字表情
    private void WordFaceInfo(object obj)
    {
        if (!gameObject.activeInHierarchy) return;

        var text = obj as string;
        input.text += text;
        input.onSubmit(input.text);
    }

    // 发送冷却计时
    private void SendCD()
    {
        Utils.SetButtonEanble(btnSend, false);
        // Cancelling first keeps at most one pending Wait, so the cooldown always restarts at ten
        // seconds.
        CancelInvoke("Wait");
        Invoke("Wait", 10);
        waiting = true;
    }

    private void Wait()
    {
        CancelInvoke("Wait");
        waiting = false;
        // When the cooldown ends, the button is enabled only if text is waiting in the input.
        if (string.IsNullOrEmpty(input.text))
        {
            Utils.SetButtonEanble(btnSend, false);
        }
        else
        {
            Utils.SetButtonEanble(btnSend, true);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        opened = false;
    }

    void OnDestroy()
    {
        CancelInvoke("Wait");
        CSystemEventManager.RemoveListener(ESystemEventType.NewMessage, UpdateMessage);
        CSystemEventManager.RemoveListener(ESystemEventType.IconFaceInput, IconFaceInfo);
        CSystemEventManager.RemoveListener(ESystemEventType.WordFaceInput, WordFaceInfo);
    }

    /// <summary>
    /// Start index and length of one bracketed token, including its brackets, in the already
    /// escaped string.
    /// </summary>
    private struct ImagePos
    {
        public int pos;
        public int len;
    }

    // 输入表情转换
    private string ChangeText(string inputString)
    {
        List<ImagePos> imgPosList = new List<ImagePos>();   // 所有图片位置

        // 替换尖括号
        inputString = SpecialText(inputString);

        // 匹配表情
        Regex reg = new Regex(@"\[\w+\]");

        // Matching runs after escaping. Because spaces become &nbsp; first, a token can only
        // contain word characters, for example [smile].
        MatchCollection mc = reg.Matches(inputString);
        foreach (Match m in mc)
        {
            ImagePos ip;
            ip.pos = m.Index;
            ip.len = m.Value.Length;
            imgPosList.Add(ip);
        }

        // 只替换表情
        strResult.Remove(0, strResult.Length);

        int start = 0;  // 当前处理的起始位置 

        int end;        // 当前处理的结束位置

        if (imgPosList.Count == 0)
        {
            // With no tokens, the whole escaped string is copied. An empty string gives
            // Substring(0, 0), which is empty.
            end = inputString.Length - 1;   // 表情替换后计算的结束位置
            strResult.AppendFormat("{0}", inputString.Substring(start, end - start + 1));
        }
        else
        {
            for (int i = 0; i < imgPosList.Count; i++)
            {
                // For "hi[smile]!", the token is at pos 2 with len 7. That makes end 1, the name
                // start 3 and the name end 7, so the name is "smile".
                end = imgPosList[i].pos - 1;    // 表情替换后计算的结束位置
                if (end < start) end = start;
                int pos = imgPosList[i].pos + 1;                            // 表情名开始位置
                int pos_r = imgPosList[i].pos + imgPosList[i].len - 1 - 1;  // 表情名结束位置

                // Text before the token is copied only when the token starts after start. This
                // covers a token at the very beginning and two tokens side by side, such as
                // "[a][b]".
                if (imgPosList[i].pos > start)   // 注意当开头是表情或者相临两个表情的情况 
                {
                    strResult.AppendFormat("{0}", inputString.Substring(start, end - start + 1));
                }

                string imageStr = inputString.Substring(pos, pos_r - pos + 1);
                if (IsImage(imageStr))
                {
                    strResult.AppendFormat("<img src='{0}/{1}'>", face.name, imageStr);
                }
                else
                {
                    // If the atlas has no sprite with that name, only the bare name is kept and
                    // the brackets are dropped.
                    strResult.AppendFormat("{0}", imageStr);
                }

                // start moves past the closing bracket. In the "hi[smile]!" example it becomes 9,
                // and the trailing "!" is copied by the branch below.
                start = imgPosList[i].pos + imgPosList[i].len;  // 表情替换前剩余的起始位置
                
                if (i == imgPosList.Count - 1 && start < inputString.Length) //最后一个表情且后边还有文字
                {
                    end = inputString.Length - 1;
                    strResult.AppendFormat("{0}", inputString.Substring(start, end - start + 1));
                }
            }
        }

        return strResult.ToString();
    }

    // 替换尖括号
    private string SpecialText(string text)
    {
        // Spaces and angle brackets are escaped, so names and chat text cannot add HTML tags to
        // the rows.
        text = text.Replace(@" ", "&nbsp;");
        text = text.Replace(@"<", "&lt;");
        text = text.Replace(@">", "&gt;");
        return text;
    }

    // 图片表情是否存在
    private bool IsImage(string imageName)
    {
        // A face counts as an image only if the loaded face atlas has a sprite with exactly that
        // name.
        if (face.GetSprite(imageName) != null)
        {
            return true;
        }

        return false;
    }
}
