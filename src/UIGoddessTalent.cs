/*
 * Shows nine talent buttons labelled with each node's open level, plus a tip about spending talent
 * points. OnInit caches the buttons and hooks their clicks. OnOpen walks the talent nodes in
 * order, fills one button per node up to nine, and colors a button when its node is opened or can
 * open. Clicking a talent reads its label back as the open level and opens the upgrade window for
 * the node with that level, so the label text also serves as the lookup key. The view button opens
 * the property window only once some talent has a level.
 */
using System;
using System.Linq;
using UnityEngine;

public class UIGoddessTalent : UIWin
{
    #region - Component & Event -
    private const int kTalentNodeCount = 9;
    private const string kInvalidOpenLv = "??";
    private const string kTalent = "Talent";
    private const string kView = "View";
    private const string kTip = "Tip";
    private const string kClose = "Close";
    private const int kLearnableTipID = 36006;
    private const int kUpgradableTipID = 36007;
    private GameObject btnView;
    private Transform btnClose;
    private UILabel lblTip;
    private readonly GameObject[] btnTalents = new GameObject[kTalentNodeCount];

    protected override void OnInit()
    {
        InitilizeComs();
        InitilizeComEvents();
        InitilizeUIEvents();
    }
    #endregion
    
    protected override void OnOpen(params object[] args)
    {
        // The counter pairs the nth node with button n. Nodes after the ninth are ignored.
        var i = 0;
        GoddessTalent.Instance.ForEach(node =>
        {
            if (i < kTalentNodeCount)
            {
                var button = btnTalents[i];
                var tag = button.GetComponentInChildren<UILabel>();
                if (tag == null)
                {
                    Main.LogError("OpenLevel UILabel Is not activated.");
                    // The counter still advances, so later nodes stay on their own buttons.
                    i++;
                    return;
                }
                if (node != null)
                {
                    tag.text = node.OpenLevel.ToString();
                    Utils.SetButtonColor(button, node.HasTalentOpened || node.CanOpen);
                }
                else
                {
                    Main.LogError("Error. Invalid talent node.");
                    // A "??" label won't parse as a number, so clicking that button only logs an
                    // error.
                    tag.text = kInvalidOpenLv;
                    Utils.SetButtonColor(button, false);
                }
                i++;
            }
        });

        lblTip.text = string.Empty;

        if (GoddessTalent.Instance.TalentPoints > 0)
        {
            var skills = GoddessTalent.Instance.GetLearnedSkills().ToList();
            var nodes = GoddessTalent.Instance.GetOpenedNodes();
            // Opened nodes minus learned skills gives the skills still to learn. For example, 5
            // opened and 3 learned shows a tip for 2.
            var learnable = nodes.Count - skills.Count;
            if (learnable > 0)
                lblTip.text = Config.GetLanguageWithArgs(kLearnableTipID, learnable);
            else
            {
                // Otherwise the tip counts the learned skills that pass VerifyLevelUpgrade, and it
                // can show 0.
                var upgradable = 0;
                skills.ForEach(skill =>
                {
                    if (skill.VerifyLevelUpgrade)
                        upgradable++;
                });
                lblTip.text = Config.GetLanguageWithArgs(kUpgradableTipID, upgradable);
            }
        }
    }

    protected override void OnClose()
    {

    }

    #region - Initilization -

    private void InitilizeComs()
    {
        btnView = transform.FindChild(kView).gameObject;
        for (int i = 0; i < kTalentNodeCount; i++)
        {
            btnTalents[i] = btnView.transform.FindChild(kTalent + i).gameObject;
        }
        lblTip = transform.FindChild(kTip).GetComponent<UILabel>();
        btnClose = transform.FindChild(kClose);
    }

    private void InitilizeComEvents()
    {
        foreach (var btn in btnTalents)
        {
            UIEventListener.Get(btn).onClick = OpenTalent;
        }

        UIEventListener.Get(btnView).onClick = delegate
        {
            // When the summed talent levels are 0, tip 37050 is shown instead of the property
            // window.
            if (GoddessTalent.Instance.SumTalentLevels == 0)
            {
                UITipManager.Instance().ShowTip(37050, null);
                return;
            }
            UIManager.Instance().OpenWindow(WinID.UITalentProperty);
        };

        // Close is optional: without that child, the window gets no close handler.
        if (btnClose != null)
            UIEventListener.Get(btnClose.gameObject).onClick = delegate { UIManager.Instance().CloseWindow(this); };
    }

    private void InitilizeUIEvents()
    {
        
    }

    private void OpenTalent(GameObject go)
    {
        if (go == null)
        {
            Main.LogError("Error button.");
            return;
        }

        // The text is trimmed so whitespace around the number still parses.
        var txt = go.GetComponentInChildren<UILabel>().text.Trim();
        int openlv;
        if (int.TryParse(txt, out openlv))
        {
            var node = GoddessTalent.Instance.GetNode(openlv);
            if (node != null)
            {
                UIManager.Instance().OpenWindow(WinID.UITalentUpgrade, null, node);
            }
            else
            {
                Main.LogError("Can't get the node with openlv : {0}", openlv);
            }
        }
        else
        {
            Main.LogError("Error openlv : {0}", txt);
        }
    }
    #endregion
}
