/*
 * Gift-code window. The exchange button checks that the typed code is exactly ten digits and
 * passes it to HelperDataManager.RequestExchangeCDK. The close button closes the window. At init,
 * the input label is preset with a config text.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIGift : UIWin
{
    UILabel lblGiftNumInput;

    GameObject exchangeBtn;

    enum EGiftType
    {
        EN_GIFT_EQUIP,
        EN_GIFT_HERO,
        EN_GIFT_OTHER
    }

    protected override void OnInit()
    {
        base.OnInit();
        lblGiftNumInput = this.transform.FindChild("input/Label").GetComponent<UILabel>();
        lblGiftNumInput.text = Config.Instance.GetTextById(29021);
        UIEventListener.Get(transform.FindChild("btnExchange").gameObject).onClick = (GameObject obj) =>
        {
            // Utils.CheckCDWithGray is called with the button and 3 before any check, so it runs
            // even when the input is rejected afterwards.
            Utils.CheckCDWithGray(obj, 3);
            string input = lblGiftNumInput.text;
            // Empty input returns silently; only non-empty input of the wrong form shows tip
            // 37096.
            if (input == null || input == String.Empty)
            {
                return;
            }
            // The anchored pattern means the whole string must be the digits 0 to 9, and the
            // length test requires exactly 10 of them. For example, "0123456789" passes, while
            // "012345678" and "01234 6789" both show the tip.
            Regex rg = new Regex("^[0-9]+$");
            bool b = rg.IsMatch(input);
            if (input.Length != 10 || b == false)
            {
                UITipManager.Instance().ShowTip(37096, null, null, null, null, 3);
                return;
            }
            // The label text is passed exactly as checked above.
            MonoSingleton<HelperDataManager>.Instance().RequestExchangeCDK(lblGiftNumInput.text);
        };
        UIEventListener.Get(transform.FindChild("Close").gameObject).onClick = (GameObject obj) =>
        {
            // Back
            UIManager.Instance().CloseWindow(this);
        };
    }

    private void OnGiftExchangeCallBack(GameObject obj)
    {
        bool requestFailed = true;
        if (requestFailed)
        {
            UITipManager.Instance().ShowTip(27004);
            return;
        }
        bool codeInvalid = true;
        if (codeInvalid)
        {
            UITipManager.Instance().ShowTip(27005);
            return;
        }
        EGiftType geft = EGiftType.EN_GIFT_EQUIP;
        switch (geft)
        {
            case EGiftType.EN_GIFT_EQUIP:
                {
                    bool fullContent = false;
                    if (!fullContent)
                    {
                        UITipManager.Instance().ShowTip(16001, (bool sure) =>
                        {
                            if (sure)
                            {
                                UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Equips);
                            }
                        });
                        return;
                    }
                    break;
                }

            case EGiftType.EN_GIFT_HERO:
                {
                    bool fullContent = false;
                    if (!fullContent)
                    {
                        UITipManager.Instance().ShowTip(17004);
                        return;
                    }
                    break;
                }

            case EGiftType.EN_GIFT_OTHER:
                break;
        }
        bool rs = false;
        if (!rs)
        {
            UITipManager.Instance().ShowTip(22005);
            return;
        }
        UITipManager.Instance().ShowTip(22006);
    }
}
