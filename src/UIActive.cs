/*
 * Lets the player submit an activation code to the server and shows the result. The confirm button
 * stays disabled until the input label holds something other than the placeholder text with
 * exactly 13 characters. Submitting sends an ActivationCodeRequest on message pair 3, 5, and the
 * handler registered for the same pair in OnInit shows a tip for success or for the returned error
 * code.
 */
using UnityEngine;

public class UIActive : UIWin
{
    private GameObject btnSure;
    private UILabel lblInput;
    private UILabel lblError;
    private CNetworkManager net;

    protected override void OnInit()
    {
        base.OnInit();
        // Cached for OnSubmitEvent, which sends through this reference.
        net = MonoSingleton<CNetworkManager>.instance;
        InitItem();
        InitItemNetwork();
    }

    private void InitItem()
    {
        btnSure = transform.FindChild("View/btnSure").gameObject;
        GameObject close = transform.FindChild("View/btnClose").gameObject;
        Transform input = transform.FindChild("View/input");
        lblError = transform.FindChild("View/error").GetComponent<UILabel>();

        lblInput = input.FindChild("label").GetComponent<UILabel>();
        lblInput.text = Config.instance.GetTextById(11008);    // 请输入激活码
        lblError.gameObject.SetActive(false);

        UIEventListener.Get(input.gameObject).onSelect = OnSelectButtonEvent;
        UIEventListener.Get(input.gameObject).onInput = UpdateButtonSate;
        UIEventListener.Get(btnSure).onClick = OnSubmitEvent;
        UIEventListener.Get(close).onClick = (go) => { UIManager.Instance().CloseWindow(this); };
    }

    private void InitItemNetwork()
    {
        // Registers for the same 3, 5 pair that OnSubmitEvent sends on, so the server's reply
        // reaches ActiviationResultHandle.
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(3, 5, new MsgHandle(this.ActiviationResultHandle), -1, null);
    }

    private void UpdateButtonSate(GameObject go, string text)
    {
        // The placeholder text counts as empty input; a 12- or 14-character code keeps the button
        // disabled, and only exactly 13 characters enables it.
        if (lblInput.text == null
            || lblInput.text == Config.instance.GetTextById(11008))
            Utils.SetButtonEanble(btnSure, false);
        else if (lblInput.text.Length != 13)
            Utils.SetButtonEanble(btnSure, false);
        else
            Utils.SetButtonEanble(btnSure, true);
    }

    private void OnSelectButtonEvent(GameObject go, bool isSelect)
    {
        if (isSelect)
        {
            // Selecting the input again hides an earlier error message.
            lblError.gameObject.SetActive(false);
        }
    }

    private void OnSubmitEvent(GameObject go)
    {
        // The request is sent only when CheckCDTime for btnSure returns true, which limits
        // repeated submits.
        if (Utils.Instance.CheckCDTime(btnSure))
        {
            string str = lblInput.text;
            HeroEraProto.ActivationCodeRequest _request = new HeroEraProto.ActivationCodeRequest()
            {
                activation_code = str,
            };

            net.SendMessage<HeroEraProto.ActivationCodeRequest>(_request, 3, 5);
        }
    }

    public void ActiviationResultHandle(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        HeroEraProto.ActivationCodeReturn _content = (HeroEraProto.ActivationCodeReturn)comm.Object;
        if (_content != null)
        {            
            // A retcode of zero closes the window and shows a fixed success tip; any other value
            // is used directly as the tip id.
            if (_content.retcode == 0)
            {
                UIManager.Instance().CloseWindow(this);
                UITipManager.Instance().ShowTip(34001);
            }
            else
            {
                UITipManager.Instance().ShowTip(_content.retcode);
            }
        }
        else
        {
            // A reply without a decoded body shows the error label instead of a tip and leaves the
            // window open.
            lblError.text = "Server return is null";
            lblError.gameObject.SetActive(true);
        }
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Sets the button state on every open before any input arrives, so while the placeholder
        // is showing the button starts disabled.
        UpdateButtonSate(null, string.Empty);
    }
}
