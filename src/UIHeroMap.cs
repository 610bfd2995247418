/*
 * Hero map window: category buttons built from HelperDataManager.DicHeroMap, each opening the
 * TabHero child with that category's entry list. OnInit must build DicHeroMap before InitBtns
 * counts its keys. TabHero writes the open/total text into the Count label that this window
 * exposes.
 */
using System.Collections.Generic;

public class UIHeroMap : UIWin
{
    /// <summary>
    /// Category keys in ascending order; button i stands for keys[i].
    /// </summary>
    private List<int> keys = new List<int>();
    /// <summary>
    /// Key of the category last chosen by a click, or -1 before any click. A repeat click on that
    /// key is ignored.
    /// </summary>
    private int lastKey = -1;
    private UnityEngine.Transform mark;
    public UILabel Count { get; private set; }
    private TabHero tabHero;

    protected override void OnInit()
    {
        base.OnInit();
        MonoSingleton<HelperDataManager>.instance.InitDicHeroMap();
        InitItem();
        InitBtns();
    }

    private void InitItem()
    {
        var close = transform.FindChild("Close").gameObject;
        UIEventListener.Get(close).onClick = go => UIManager.Instance().CloseWindow(this);
        mark = transform.FindChild("Btns/Mark");
        Count = transform.FindChild("Count").GetComponent<UILabel>();
        tabHero = transform.FindChild("Hero").GetComponent<TabHero>();
        tabHero.Init();
    }

    private void InitBtns()
    {
        var tf = transform.FindChild("Btns/Grid");
        var grid = tf.GetComponent<UIGrid>();
        var n = MonoSingleton<HelperDataManager>.instance.DicHeroMap.Keys.Count;
        // The loop below reads the first n children of the grid, one per key.
        Utils.CopyFixNumChild(tf, n);
        var tmp = MonoSingleton<HelperDataManager>.instance.DicHeroMap.Keys;
        foreach (var i in tmp)
        {
            keys.Add(i);
        }
        // Sorting makes the button order follow key order, whatever order the dictionary returns
        // its keys in.
        keys.Sort((int a, int b) => a.CompareTo(b));

        for (var i = 0; i < n; i++)
        {
            var child = tf.GetChild(i);
            child.name = i.ToString();
            var label = child.FindChild("Label").GetComponent<UILabel>();
            var id = keys[i];
            var data = MonoSingleton<HelperDataManager>.instance.DicHeroMap[id];
            // The button label is the config text whose id sits at index 2 of the category's first
            // entry.
            label.text = Config.instance.GetTextById(data[0][2]);

            UIEventListener.Get(child.gameObject).onClick = go =>
            {
                if (lastKey == id)
                {
                    return;
                }
                lastKey = id;
                // The shared mark is reparented under the clicked button and reset to its origin,
                // so it follows the selection.
                SetBtnMark(go);
                tabHero.Open(this, data);
            };
        }
        grid.Reposition();
    }

    private void SetBtnMark(UnityEngine.GameObject parent)
    {
        mark.parent = parent.transform;
        mark.localPosition = UnityEngine.Vector3.zero;
        mark.localEulerAngles = UnityEngine.Vector3.zero;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // On open, the tab shows the last clicked category, or the first key if there was none.
        // The first-key path leaves lastKey at -1, so clicking button 0 still loads that category
        // again. With no keys, nothing is opened.
        if (FromOpen)
        {
            if (lastKey == -1)
            {
                if (keys.Count < 1)
                {
                    return;
                }
                tabHero.Open(this, MonoSingleton<HelperDataManager>.instance.DicHeroMap[keys[0]]);
            }
            else
            {
                tabHero.Open(this, MonoSingleton<HelperDataManager>.instance.DicHeroMap[lastKey]);
            }
        }
    }
}
