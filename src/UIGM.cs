/*
 * Provides a GM command panel. Each label in btnNames gets a button that selects a GmCmd, and the
 * send button parses the input fields and sends a GmCmdRequest. InitBtns clones one grid child per
 * name and maps child index i to command value i + 1, so the order of btnNames must match the
 * enum. The count field appears only for the item command, and only then is Check applied. Send
 * goes through the network manager with a 3 second cooldown, and a static handler shows a tip when
 * the reply carries a nonzero retcode.
 */
using System;
using UnityEngine;
using cmd;
using HeroEraProto;
using Sellelio.Unity.Net.Client;

public class UIGM : UIWin {
    readonly string[] btnNames = new string[] { "联盟等级", "联盟经验", "黄金", "钻石", "VIP等级", "VIP经验", "英雄", "物品", "体力", "友情点", "月卡VIP" };
    /// <summary>
    /// This is the command that gets sent until a grid button is clicked.
    /// </summary>
    private GmCmd cmd = GmCmd.gm_cmd_Add_LeagueLevel;

    Transform mark;
    UIInput inputID, inputValue, inputNum;
    protected override void OnInit() {
        base.OnInit();
        InitItem();
        InitBtns();
    }

    void InitItem() {
        var btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) => {
            UIManager.Instance().CloseWindow(this);
        };

        mark = transform.FindChild("Btns/Mark");
        inputID = transform.FindChild("InputID").GetComponent<UIInput>();
        inputValue = transform.FindChild("InputValue").GetComponent<UIInput>();
        inputNum = transform.FindChild("InputNum").GetComponent<UIInput>();
        inputNum.gameObject.SetActive(false);

        var btnSend = transform.FindChild("BtnSend").gameObject;
        UIEventListener.Get(btnSend).onClick = (GameObject go) => {
            //cmd check value
            int val;
            // The number field is only checked through Check when the item command is selected;
            // the other commands skip Check and send count as 0, except heroes, which send 1.
            if (int.TryParse(inputValue.text, out val)) {
                if (inputNum.gameObject.activeSelf) {
                    int count;
                    if (int.TryParse(inputNum.text, out count)) {
                        if (Check(cmd, val, count)) Send(cmd, val, count);
                    } else UITipManager.Instance().ShowText("亲, 数量必须是纯数字", 3);
                } else {
                   if(cmd == GmCmd.gm_cmd_Add_Hero) Send(cmd, val, 1);
                    else Send(cmd, val, 0);
                }
            } else {
                //不常用的
                if (cmd == GmCmd.gm_cmd_Add_MouthVip) Send(cmd, 0, 0);
                else UITipManager.Instance().ShowText("亲, 参数必须是纯数字", 3);
            }
        };
    }

    void InitBtns() {
        var grid = transform.FindChild("Btns/Grid");
        var uiGrid = grid.GetComponent<UIGrid>();

        var count = btnNames.Length;
        Utils.CopyFixNumChild(grid, (count));
        for (int i = 0; i < count; i++) {
            Transform itemTran = grid.GetChild(i);

            // Naming each child by its index lets the click handler recover the command by parsing
            // go.name. For example, child 7 gives command value 8.
            itemTran.name = i.ToString();
            UILabel lbl = itemTran.FindChild("Label").GetComponent<UILabel>();
            lbl.text = btnNames[i];
            UIEventListener.Get(itemTran.gameObject).onClick = (go) => {
                SetBtnMark(go);

                int value;
                if (int.TryParse(go.name, out value)) {
                    // The count field is shown only when the chosen command is the item command.
                    inputNum.gameObject.SetActive(value + 1 == (int)GmCmd.gm_cmd_Add_Item);
                    cmd = (GmCmd)(value + 1);
                }
            };
        }
        uiGrid.Reposition();
    }

    void SetBtnMark(GameObject parent) {
        // Reparents the mark onto the clicked button and zeroes its local position and rotation,
        // so the mark sits over that button.
        mark.parent = parent.transform;
        mark.localPosition = Vector3.zero;
        mark.localEulerAngles = Vector3.zero;
    }

    protected override void OnOpen(params object[] args) {
        base.OnOpen(args);
    }

    /// <summary>
    /// Checks run in this order: negative values, VIP level over 14, value outside 1..10000000,
    /// then league level above the max. Count is only checked for sign. For example, VIP value 15
    /// fails at the second check, and value 0 fails at the third.
    /// </summary>
    bool Check(GmCmd cmd, int value, int count) {
        if (value < 0 || count < 0) {
            UITipManager.Instance().ShowText("负值无效",3);
            return false;
        }

        //vip等级14级上限
        if (cmd == GmCmd.gm_cmd_Add_VipLevel && value > 14) {
            UITipManager.Instance().ShowText("亲, 最大14级", 3);
            return false;
        }

        if (value == 0 || value > 10000000) {
            UITipManager.Instance().ShowText("亲, 数值要有限制啊, (0, 10000000]", 3);
            return false;
        }
        if(cmd == GmCmd.gm_cmd_Add_LeagueLevel && value > CPlayerDataManger.GetMaxLevel()) {
            UITipManager.Instance().ShowText(string.Format("亲, 最大{0}级", CPlayerDataManger.GetMaxLevel()), 3);
            return false;
        }

        return true;
    }

    /// <summary>
    /// This handler is static, so one instance is shared by every send. Only the failure case shows
    /// a tip.
    /// </summary>
    static MsgHandle onGmCmdReturn = delegate(ProtobufCommand command) {
        GmCmdReturn returnMsg = (GmCmdReturn)command.Object;
        if (returnMsg.retcode != 0) UITipManager.Instance().ShowText("亲, GM指令失败", 3);
    };

    void Send(GmCmd cmd, int value, int count) {
        GmCmdRequest msg = new GmCmdRequest();
        msg.cmd = cmd;
        msg.value = value;
        msg.num = count;

        // Returns false while the 3 second cooldown from an earlier send is still running. The
        // reply is routed to onGmCmdReturn.
        bool bCanSend = MonoSingleton<CNetworkManager>.instance.SendMessageWithCD(msg, CmdRootType.CMD_ROOT_MAINSYSTEM, CmdMainType.ROOTSYSTEM_CS_GM_CMD_REQ, 3, onGmCmdReturn, CmdMainType.ROOTSYSTEM_SC_GM_CMD_RET);

        if (!bCanSend) UITipManager.Instance().ShowText("3秒 CD时间...", 3);
    }
}
