/*
 * Lets the player pick four other gems of the same quality as a base gem and combine them. The
 * base gem can be loose in the bag or socketed at a position in an equip. OnOpen reads the gem
 * and, when three arguments are given, the equip and position. UpdateGem then draws the current
 * gem and a next-quality preview, and ShowGems lists the candidates. ChangeSelectGems toggles
 * candidates in and out of selectGems, which the combine button sends to the server. When the
 * GemCombine event fires while the window is active, UpdateData reloads the gem, redraws, and
 * plays an effect and a sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGemCombine : UIWin
{
    GameObject btnCombine;
    GoodsIconItem curGem, nextGem;
    UILabel tips, count, detail;
    GameObject gemTemplate, grid;
    Gem gem;
    Equip equip;
    List<GoodsIconItem> gemsInfo = new List<GoodsIconItem>();
    /// <summary>
    /// A value of -1 means no equip socket. It is set from args[2] only when an equip is passed.
    /// </summary>
    int pos = -1;

    List<Gem> gems = new List<Gem>();
    List<long> selectGems = new List<long>();       //保存原料宝石id(purpose: combine)

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitGems();
        CSystemEventManager.AddListener(ESystemEventType.GemCombine, UpdateData);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.GemCombine, UpdateData);
    }

    void InitItem()
    {
        curGem = transform.FindChild("CurGem").GetComponent<GoodsIconItem>();
        curGem.Init();
        nextGem = transform.FindChild("NextGem").GetComponent<GoodsIconItem>();
        nextGem.Init();
        tips = transform.FindChild("Tips").GetComponent<UILabel>();
        count = transform.FindChild("Count").GetComponent<UILabel>();
        detail = transform.FindChild("Detail").GetComponent<UILabel>();

        btnCombine = transform.FindChild("BtnCombine").gameObject;
        UIEventListener.Get(btnCombine).onClick = (GameObject go) =>
        {
            // A null equip means a loose bag gem, combined by its onlyID. Otherwise the equip's
            // onlyID and the socket position are sent.
            if (equip == null)
            {
                Gem.SendConbineToServer(gem.onlyID, selectGems);
            }
            else
            {
                Equip.SendConbineToServer(equip.onlyID, pos, selectGems);
            }
        };

        var btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    void InitGems()
    {
        grid = transform.FindChild("Gems/Grid").gameObject;

        gemTemplate = transform.FindChild("Gems/Grid/Item").gameObject;
        gemTemplate.SetActive(false);
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        if (args == null || args.Length < 1) return;

        gem = args[0] as Gem;

        // Exactly three arguments mark the equip case. Any other count clears equip and pos, so
        // values from an earlier opening don't carry over.
        if (args.Length == 3)
        {
            equip = args[1] as Equip;
            pos = (int)args[2];
        }
        else
        {
            equip = null;
            pos = -1;
        }

        if (gem == null) return;

        UpdateGem();
        ShowGems();
    }

    void UpdateGem()
    {
        curGem.Open(this);
        nextGem.Open(this);

        curGem.Icon = gem.icon;
        curGem.Quality = BagGoods.GetIconOfQualityType(gem.qualityType);
        curGem.Name = gem.name;
        curGem.Des = gem.GetAttributeInfo();

        // At max quality there is no next gem, so the preview is hidden and combine is disabled
        // with tip 36242.
        if ((int)gem.qualityType < (int)QualityType.Max)
        {
            nextGem.gameObject.SetActive(true);

            // The preview fields come from the gem that SimulateEvolveGem returns.
            var simulateGem = gem.SimulateEvolveGem();
            nextGem.Icon = simulateGem.icon;
            nextGem.Quality = BagGoods.GetIconOfQualityType(simulateGem.qualityType);
            nextGem.Name = simulateGem.name;
            nextGem.Des = simulateGem.GetAttributeInfo();

            tips.text = string.Empty;
        }
        else
        {
            nextGem.gameObject.SetActive(false);
            Utils.SetButtonEanble(btnCombine, false);
            tips.text = Config.instance.GetTextById(36242);
        }
    }

    void ShowGems()
    {
        gems.Clear();
        selectGems.Clear();
        // Selection starts empty, so combine stays disabled until four gems are picked.
        Utils.SetButtonEanble(btnCombine, false);

        //查询所有相同品质的宝石
        if ((int)gem.qualityType < (int)QualityType.Max)
        {
            var all = BagDataManager.instance.GetBagGoods(BagGoodsType.Gem);
            foreach (Gem g in all)
            {
                // Skips the base gem itself (compared by reference) and any gem of a different
                // quality.
                if (g == gem || g.qualityType != gem.qualityType) continue;

                gems.Add(g);
            }
        }

        var count = gemsInfo.Count;

        // Here the item pool only grows. Starting from the existing count, one clone is made per
        // extra candidate. For example, 5 items and 8 gems adds items 5, 6 and 7.
        for (int i = count; i < gems.Count; i++)
        {
            // The template is active only while cloning, so the clones start active. It is hidden
            // again afterwards.
            gemTemplate.SetActive(true);
            var itemObj = NGUITools.AddChild(grid, gemTemplate);
            itemObj.name = i.ToString();
            var itemInfo = itemObj.GetComponent<GoodsIconItem>();
            gemsInfo.Add(itemInfo);
        }

        gemTemplate.SetActive(false);
        grid.GetComponent<UIGrid>().Reposition();

        for (int i = 0; i < gemsInfo.Count; i++)
        {
            if (i < gems.Count)
            {
                var info = gemsInfo[i];
                info.gameObject.SetActive(true);
                info.Open(this);
                var gemItem = gems[i];
                info.Icon = gemItem.icon;
                info.Quality = BagGoods.GetIconOfQualityType(gemItem.qualityType);
                info.Mark = false;
                // An onlyID of -1 marks an item as unselected. Selecting it stores the gem's
                // onlyID there instead.
                info.onlyID = -1;

                Utils.SetButtonColor(info.gameObject, true);

                UIEventListener.Get(info.gameObject).onClick = (go) =>
                {
                    // gemItem is declared inside the loop, so each handler captures its own gem.
                    ChangeSelectGems(info, gemItem.onlyID);
                };
            }
            else
            {
                // Pooled items beyond the candidate count are hidden.
                gemsInfo[i].gameObject.SetActive(false);
            }
        }

        // Shows how many more of the four gems are still needed. The selection was just cleared,
        // so this asks for 4.
        detail.text = (4 - selectGems.Count) > 0 ? string.Format(Config.instance.GetTextById(37124), (4 - selectGems.Count)) : string.Empty;
        this.count.text = string.Format("{0}: {1}/{2}", Config.instance.GetTextById(36204), 0, gems.Count);
    }

    void ChangeSelectGems(GoodsIconItem item, long onlyID)
    {
        // Clicking an item that is already selected deselects it.
        if (item.onlyID == onlyID)
        {
            selectGems.Remove(onlyID);
            item.onlyID = -1;
            item.Mark = false;

            // Dropping from four selections to three restores the color of every item, which the
            // full selection had dimmed.
            if (selectGems.Count == 3)
            {
                foreach (var g in gemsInfo) Utils.SetButtonColor(g.gameObject, true);
            }

            Utils.SetButtonEanble(btnCombine, false);
        }
        else if (selectGems.Count < 4)
        {
            selectGems.Add(onlyID);
            item.onlyID = onlyID;
            item.Mark = true;

            if (selectGems.Count == 4)
            {
                Utils.SetButtonEanble(btnCombine, true);

                // Only the marked items stay colored, showing that no more can be added.
                foreach (var g in gemsInfo) Utils.SetButtonColor(g.gameObject, g.onlyID != -1);
            }
        }

        count.text = string.Format("{0}: {1}/{2}", Config.instance.GetTextById(36204), selectGems.Count, gems.Count);
        detail.text = (4 - selectGems.Count) > 0 ? string.Format(Config.instance.GetTextById(37124), (4 - selectGems.Count)) : string.Empty;
    }

    void UpdateData(object obj)
    {
        if (gameObject.activeInHierarchy)
        {
            if(equip == null)
            {
                // A loose gem is reloaded by its onlyID, while the equip case builds the resulting
                // gem from synthesisID.
                gem = Gem.GetGem(gem.onlyID);
            }
            else
            {
                gem = BagDataManager.instance.Create<BagGoods>(gem.synthesisID) as Gem;
            }

            // If the new gem can't be found, the window keeps its old contents and no effect
            // plays.
            if(gem == null)
            {
                return;
            }

            UpdateGem();
            ShowGems();

            Magic.PlayMagic("herocombin", "@", nextGem.transform);

            Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11009", 1);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();

    }
}
