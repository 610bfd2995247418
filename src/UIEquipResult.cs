/*
 * Shows the summary of a strengthen result, received as a Send_One_Streng_Equip_ToC message, in
 * one label, with a confirm button that closes the window. UIEquipStength opens it three seconds
 * after its OneStrengEquip event.
 */
using UnityEngine;

public class UIEquipResult : UIWin
{
    UILabel info;
    HeroEraProto.Send_One_Streng_Equip_ToC strengEquip;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    void InitItem()
    {
        info = transform.FindChild("Info").GetComponent<UILabel>();
        GameObject btnSure = transform.FindChild("BtnSure").gameObject;
        UIEventListener.Get(btnSure).onClick = (go) =>
            {
                UIManager.Instance().CloseWindow(this);
            };
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1)
        {
            return;
        }
        strengEquip = (HeroEraProto.Send_One_Streng_Equip_ToC)args[0];

        UpdateInfo(strengEquip);
    }

    void UpdateInfo(HeroEraProto.Send_One_Streng_Equip_ToC equip)
    {
        if (equip == null)
        {
            return;
        }
        // Text 23024 takes five values, the last being diamonds spent; when no diamonds were
        // spent, text 23025 leaves that value out.
        if (equip.ndiamond > 0)
        {
            info.text = string.Format(Config.instance.GetTextById(23024), equip.num, equip.baoji, equip.lev, equip.nmoney, equip.ndiamond);
        }
        else
        {
            info.text = string.Format(Config.instance.GetTextById(23025), equip.num, equip.baoji, equip.lev, equip.nmoney);
        }
    }
}
