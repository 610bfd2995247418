/*
 * Strengthens one equip by request: the single, ten and all buttons each check
 * Equip.JudgeCanStreng, apply a click cooldown and send the matching request. The window redraws
 * from two system events: StrengEquip carries an int level count and OneStrengEquip a result
 * message. Each plays an effect and a sound and locks input for three seconds; the second then
 * opens UIEquipResult. Listeners are added in OnInit and removed in OnDestroy, so they live as
 * long as the window object.
 */
using UnityEngine;

public class UIEquipStength : UIWin
{
    GoodsIconItem equipItem;
    Transform effectRoot;
    GameObject btnAll;
    GameObject btnTen;
    GameObject btnStreng;
    UILabel attack;
    UILabel equipLevel;
    UILabel message;
    GameObject consume;
    GameObject diamondRoot;
    UILabel diamond;
    UILabel gold;
    UIEquipStengthType type;
    /// <summary>
    /// From args[1]; null shows the add placeholder and disables all three buttons.
    /// </summary>
    Equip equip;

    protected override void OnInit()
    {
        base.OnInit();
        CSystemEventManager.AddListener(ESystemEventType.StrengEquip, OnStrengEquipEvent);
        CSystemEventManager.AddListener(ESystemEventType.OneStrengEquip, OnOneStrengEquipEvent);
        InitItem();
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.StrengEquip, OnStrengEquipEvent);
        CSystemEventManager.RemoveListener(ESystemEventType.OneStrengEquip, OnOneStrengEquipEvent);
    }

    void InitItem()
    {
        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = (go) =>
            {
                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
                UIManager.Instance().CloseWindow(this);
            };
        btnAll = transform.FindChild("BtnAll").gameObject;
        btnTen = transform.FindChild("BtnTen").gameObject;
        btnStreng = transform.FindChild("BtnStreng").gameObject;
        equipItem = transform.FindChild("Equip").GetComponent<GoodsIconItem>();
        equipItem.Init();
        effectRoot = transform.FindChild("Effect");
        attack = transform.FindChild("Info/Attack").GetComponent<UILabel>();
        equipLevel = transform.FindChild("Info/Level").GetComponent<UILabel>();
        message = transform.FindChild("Info/Message/Message").GetComponent<UILabel>();
        consume = transform.FindChild("Consume").gameObject;
        diamondRoot = transform.FindChild("Consume/Diamond").gameObject;
        diamond = diamondRoot.transform.FindChild("Diamond").GetComponent<UILabel>();
        gold = transform.FindChild("Consume/Gold/Gold").GetComponent<UILabel>();

        // Single strengthen uses a 2 second cooldown and advances the guide after sending; ten and
        // all use 4 seconds and do not touch the guide. A false from CheckCDWithGray skips the
        // request.
        UIEventListener.Get(btnStreng).onClick = (go) =>
        {
            if (equip.JudgeCanStreng())
            {
                if (Utils.CheckCDWithGray(go, 2f) == false)
                {
                    return;
                }
                Equip.SendStrengToServer(equip.onlyID);
                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            }
        };
        UIEventListener.Get(btnTen).onClick = (go) =>
        {
            if (equip.JudgeCanStreng())
            {
                if (Utils.CheckCDWithGray(go, 4f) == false)
                {
                    return;
                }
                Equip.SendStrengTenToServer(equip.onlyID);
            }
        };
        UIEventListener.Get(btnAll).onClick = (go) =>
        {
            if (equip.JudgeCanStreng())
            {
                if (Utils.CheckCDWithGray(go, 4f) == false)
                {
                    return;
                }
                Equip.SendStrengAllToServer(equip.onlyID);
            }
        };
    }

    /// <summary>
    /// Runs on open and after each strengthen event, so icon, level, attribute text and cost follow
    /// the equip's current state.
    /// </summary>
    void UpdateInfo()
    {
        equipItem.Open(this);
        if (equip != null)
        {
            equipItem.Name = equip.name;
            equipItem.Icon = equip.icon;
            equipItem.Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
            equipLevel.text = "Lv." + equip.lev;
            attack.text = equip.GetAttributeInfo();
            consume.SetActive(true);
            // Cost array: index 0 is gold and index 1 is diamonds; the diamond row is hidden when
            // that cost is 0 or less.
            int[] streng = equip.GetStrengConsume();
            gold.text = streng[0].ToString();
            if (streng[1] > 0)
            {
                diamondRoot.SetActive(true);
                diamond.text = streng[1].ToString();
            }
            else
            {
                diamondRoot.SetActive(false);
            }

            Utils.SetButtonEanble(btnStreng, true);
            Utils.SetButtonEanble(btnTen, true);
            Utils.SetButtonEanble(btnAll, true);
        }
        else
        {
            equipItem.Name = string.Empty;
            equipItem.Icon = "add";
            equipItem.Quality = BagGoods.GetIconOfQualityType(QualityType.White);
            equipLevel.text = string.Empty;
            attack.text = string.Empty;
            consume.SetActive(false);

            Utils.SetButtonEanble(btnStreng, false);
            Utils.SetButtonEanble(btnTen, false);
            Utils.SetButtonEanble(btnAll, false);
        }
        // Same Select-mode pattern as UIEquipInsert: a picked equip from UIEquipSelect is written
        // into the inherited args.
        if (type == UIEquipStengthType.Select)
        {
            UIEventListener.Get(equipItem.gameObject).onClick = (go) =>
            {
                UIManager.Instance().OpenWindow(WinID.UIEquipSelect, (obj) =>
                {
                    if (obj != null)
                    {
                        args[1] = obj;
                    }
                }, UIEquipSelectType.FromStength, equip);
            };
        }
        else
        {
            UIEventListener.Get(equipItem.gameObject).onClick = null;
        }
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 2)
        {
            return;
        }
        type = (UIEquipStengthType)args[0];
        equip = args[1] as Equip;
        // Clears the last strengthen message so an old result is not shown on reopen.
        message.text = string.Empty;
        UpdateInfo();
    }

    private void OnStrengEquipEvent(object obj)
    {
        // Events are ignored while the window is hidden.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // obj must be a boxed int; 3 picks the bash effect, 1 picks qianghua.
        int levelsGained = (int)obj;
        UpdateInfo();
        message.text = string.Format(Config.Instance.GetTextById(23015), levelsGained);
        if (levelsGained > 1)
        {
            Magic.PlayMagic("bash", "@", effectRoot, GamePoolType.UIMagic);
        }
        else
        {
            Magic.PlayMagic("qianghua", "@", effectRoot, GamePoolType.UIMagic);
        }
        Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11008", 1f);

        // Locks input under the PlayMagic key for 3 seconds while the effect plays.
        Main.instance.MsgWaitingCollider(Main.LockKey.PlayMagic, true);
        Utils.Instance.DelayCall(3f, () =>
        {
            Main.instance.MsgWaitingCollider(Main.LockKey.PlayMagic, false);
        });
    }

    private void OnOneStrengEquipEvent(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        var strengEquip = (HeroEraProto.Send_One_Streng_Equip_ToC)obj;
        if (strengEquip == null)
        {
            return;
        }
        UpdateInfo();
        // Uses the message's up_lev in the same text 23015 and always plays the bash effect.
        message.text = string.Format(Config.Instance.GetTextById(23015), strengEquip.up_lev);
        Magic.PlayMagic("bash", "@", effectRoot, GamePoolType.UIMagic);
        Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11008", 1f);

        Main.instance.MsgWaitingCollider(Main.LockKey.PlayMagic, true);
        // The result window opens only after the 3 second delay, together with releasing the lock.
        Utils.Instance.DelayCall(3f, () =>
        {
            UIManager.Instance().OpenWindow(WinID.UIEquipResult, null, strengEquip);
            Main.instance.MsgWaitingCollider(Main.LockKey.PlayMagic, false);
        });
    }
}
