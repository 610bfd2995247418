/*
 * Links tab buttons to content panels by name. OnInit scans the BoxColliders under tabRoot, pairs
 * each with the same-named child of tabItemRoot that has a WinItem, and wires the button's click
 * to SwitchTo. SwitchTo shows the chosen content, hides the rest, swaps icon sprites between
 * activeIcon and inactiveIcon and then calls onSwitchTab. ToIndex turns a tab's content object
 * name into an enum value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITab : WinItem
{
    /// <summary>
    /// The icon sprite and content WinItem for one tab.
    /// </summary>
    public class TabItem
    {
        public UISprite icon;
        public WinItem item;

        public T ToIndex<T>(T def = default(T))
        {
            return UITab.ToIndex(this, def);
        }
    }

    public Action<TabItem> onSwitchTab;

    /// <summary>
    /// Keyed by button name, which also names the content object. It is null until OnInit, which
    /// uses it as a run-once guard.
    /// </summary>
    Dictionary<string, TabItem> tabItems;

    /// <summary>
    /// Sprite names; an empty value skips that sprite change.
    /// </summary>
    public string activeIcon = "ui_common_sidelabel1";
    public string inactiveIcon = "ui_common_sidelabel0";
    /// <summary>
    /// Fallback used by SwitchTo when the name is unknown and no tab is current.
    /// </summary>
    public string DefaultTab;

    TabItem current = null;

    public void SetTabEnabled(string index, bool enabled)
    {
        TabItem item = null;
        // Unknown names are ignored; the enabled state goes to the icon's parent object.
        if (tabItems.TryGetValue(index, out item))
        {
            Utils.SetButtonEanble(item.icon.transform.parent.gameObject, enabled);
        }
    }

    public IEnumerable<WinItem> Items
    {
        get
        {
            // Lazily yields content items in the dictionary's order.
            foreach (TabItem item in tabItems.Values)
            {
                yield return item.item;
            }
        }
    }

    public WinItem GetItem(string index)
    {
        TabItem item = null;
        if (tabItems.TryGetValue(index, out item))
            return item.item;
        return null;
    }

    public TabItem Current
    {
        get
        {
            return current;
        }
    }

    public static T ToIndex<T>(TabItem item, T def = default(T))
    {
        // A null item returns def.
        if (item == null)
        {
            return def;
        }

        T tab = def;
        try
        {
            // Case-insensitive: content named "shop" maps to an enum member Shop. On failure it
            // logs a warning and returns def.
            tab = (T)Enum.Parse(typeof(T), item.item.name, true);
        }
        catch (Exception)
        {
            Main.LogWarning(string.Format("invalid tab item[{0}] value:{1}!", typeof(T), item.item.name));
        }

        return tab;
    }

    /// <summary>
    /// May be set before OnInit; otherwise the Tab child and this transform are used.
    /// </summary>
    public Transform tabRoot { get; set; }
    public Transform tabItemRoot { get; set; }

    protected override void OnInit()
    {
        if (tabItems != null)
        {
            return;
        }
        tabItems = new Dictionary<string, TabItem>();

        if (!tabRoot)
        {
            tabRoot = transform.FindChild("Tab");
        }
        BoxCollider[] iconBtns = tabRoot.GetComponentsInChildren<BoxCollider>();

        if (!tabItemRoot)
        {
            tabItemRoot = transform;
        }

        foreach (BoxCollider iconBtn in iconBtns)
        {
            if (string.IsNullOrEmpty(iconBtn.name))
            {
                continue;
            }
            UISprite icon = iconBtn.GetComponentInChildren<UISprite>();
            if (!icon)
            {
                Main.LogError(string.Format("tab:{0} 's has no icon", iconBtn.name));
                continue;
            }
            if (!string.IsNullOrEmpty(inactiveIcon))
            {
                icon.spriteName = inactiveIcon;
            }

            // Buttons with no same-named content child are skipped without logging, unlike a
            // missing icon or WinItem.
            Transform targetItemTr = tabItemRoot.FindChild(iconBtn.name);
            if (!targetItemTr)
                continue;
            WinItem targetItem = targetItemTr.GetComponent<WinItem>();
            if (targetItem == null)
            {
                Main.LogWarning(string.Format("tab:{0} has no WinItem component! ", iconBtn.name));
                continue;
            }

            tabItems[iconBtn.name] = new TabItem() { item = targetItem, icon = icon };
            UIEventListener.Get(iconBtn.gameObject).onClick = (GameObject go) =>
            {
                // Clicking the active tab does nothing.
                if (current == null || go.name != current.item.name)
                {
                    SwitchTo(go.name);
                }
            };
            // The collider's enabled state sets the button's starting enabled state.
            SetTabEnabled(iconBtn.name, iconBtn.enabled);
        }		
    }
    
    public void SwitchTo(string tab)
    {
        if (tab == null)
        {
            // null only clears current; content and icons stay as they are.
            current = null;
        }
        else
        {
            TabItem temp = null;
            if (!tabItems.TryGetValue(tab, out temp))
            {
                // An unknown name falls back to the current tab, or to DefaultTab if none is
                // current.
                temp = current;
                if (temp == null && !tabItems.TryGetValue(DefaultTab, out temp))
                {
                    Main.LogError(string.Format("default tab:{0} is invlaid!", DefaultTab));
                    return;
                }
            }
            SwitchTo(temp);
        }
    }

    void SwitchTo(TabItem item)
    {
        if (item == null)
        {
            return;
        }

        foreach (TabItem x in tabItems.Values)
        {
            if (x == item)
            {
                continue;
            }

            x.item.gameObject.SetActive(false);
            if (!string.IsNullOrEmpty(inactiveIcon))
            {
                x.icon.spriteName = inactiveIcon;
            }
        }

        current = item;
        current.item.gameObject.SetActive(true);
        if (!string.IsNullOrEmpty(activeIcon))
        {
			Main.Log("activeIcon : "+ activeIcon);
            current.icon.spriteName = activeIcon;
        }
		
		// Activates the chosen content and deactivates the rest again; the callback runs last, so
		// it sees the new current.
		DefOnSwitchTo(current);
        if (onSwitchTab != null)
        {
            onSwitchTab(current);
        }
    }

    void DefOnSwitchTo(TabItem item)
    {
        foreach (TabItem x in tabItems.Values)
        {
            if (x != item)
            {
                x.item.gameObject.SetActive(false);
            }
            else
            {
                x.item.gameObject.SetActive(true);
            }
        }
    }

}
