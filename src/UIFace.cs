/*
 * Builds a closable picker of faces from the Face config table, split between an image tab and a
 * text tab, and raises the chosen entry as a system event. OnInit finds the template items and
 * labels and clones one grid child per config row, then wires the tab control. OnOpen switches to
 * the requested tab. Each clone is named by its position in iconList or wordList, and the click
 * handlers parse that name back into an index, so names and lists must stay in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIFace : UIWin {
    private GameObject Icons;
    private UIGrid iconGrid;
    private GameObject iconItem;
    private UILabel iconLabel;

    private GameObject Words;
    private UIGrid wordGrid;
    private GameObject wordItem;
    private UILabel wordLabel;

    private List<string> iconList = new List<string>();
    private List<string> wordList = new List<string>();

    private UITab tab;

    protected override void OnInit ()
    {
        base.OnInit();
        // Runs before InitTab so both tab labels are assigned before onSwitchTab, which writes to
        // them, is hooked up.
        InitItem();
        InitTab();
    }

    private void InitTab()
    {
        tab = GetComponent<UITab>();
        if(tab == null)
        {
            Main.LogError("tab is null");
            return;
        }
        tab.Init();
        tab.DefaultTab = UIFaceType.Icons.ToString();
        
        // Hides every tab's item up front. A failure on one item is logged and the loop goes on
        // with the rest.
        foreach(WinItem item in tab.Items)
        {
            try
            {
                item.gameObject.SetActive(false);
            }
            catch(Exception ex)
            {
                Main.LogException(ex);
            }
        }
        tab.onSwitchTab = onSwitchTab;
    }


    private void onSwitchTab(UITab.TabItem tabItem)
    {
        // Maps the tab to a UIFaceType, with Max meaning the tab did not match. That case leaves
        // the labels untouched.
        UIFaceType faceType =  UITab.ToIndex<UIFaceType>(tabItem,UIFaceType.Max);
        if(faceType == UIFaceType.Max)
        {
            return;
        }

        switch(faceType)
        {
            case UIFaceType.Icons:
                // The selected tab's label gets the fff799 NGUI color markup and the other gets
                // d85c40, so each case repaints both labels.
                iconLabel.text = string.Format("[{0}]{1}","fff799","图片表情");//[fff799]图片表情
                wordLabel.text = string.Format("[{0}]{1}","d85c40","文字表情");//[d85c40]文字表情
                break;

            case UIFaceType.Words:
                wordLabel.text = string.Format("[{0}]{1}","fff799","文字表情");
                iconLabel.text = string.Format("[{0}]{1}","d85c40","图片表情");
                break;
        }
    }


    private void InitItem(){

        // A click that reaches the window's root object closes the window without raising any face
        // event.
        UIEventListener.Get(this.gameObject).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);
        };

        iconLabel 	= transform.FindChild("Tab/Icons/Label").GetComponent<UILabel>();
        Icons 		= transform.FindChild("Icons").gameObject;
        iconGrid 	= Icons.transform.FindChild("Grid").GetComponent<UIGrid>();
        iconItem 	= iconGrid.transform.FindChild("Item").gameObject;
        // The templates are hidden so they never show as extra entries; they exist only to be
        // cloned.
        iconItem.SetActive(false);

        wordLabel 	= transform.FindChild("Tab/Words/Label").GetComponent<UILabel>();
        Words 		=  transform.FindChild("Words").gameObject;
        wordGrid 	= Words.transform.FindChild("Grid").GetComponent<UIGrid>();
        wordItem 	= wordGrid.transform.FindChild("Item").gameObject;
        wordItem.SetActive(false);
       
        CreateFaceList();

    }

    private void CreateFaceList()
    {
        // Walks every Face row ID. Rows with Type 0 or no Resource are skipped, Type 1 becomes an
        // image face, Type 2 a text face, and any other type is dropped.
        List<int> list = Config.Instance.GetColumn<int>(Config.Table.Face,PID.ID);
        if(list == null){
            return;
        }


        int type = 0;
        // Separate counters give each list its own 0-based index. For example, rows typed 1, 2, 1
        // yield icons 0 and 1 and word 0.
        int iconIndex = 0;
        int wordIndex = 0;
        foreach(var iter in list)
        {
            type = Config.Instance.GetColumn<int>(Config.Table.Face,iter,PID.Type);
            if(type == 0){
                continue;
            }
            
            string strValue = Config.Instance.GetColumn<string>(Config.Table.Face,iter,PID.Resource);
            if(strValue == null){
                continue;
            }
            if(type == 1){
                CreateIconFaceList(strValue,iconIndex++);
            }else if(type == 2){
                CreateWordFaceList(strValue,wordIndex++);
            }
        }
    }
    private void CreateIconFaceList(string strText,int i){
        // The template is briefly activated so the clone, which copies its active state, starts
        // visible; then the template is hidden again.
        iconItem.SetActive(true);
        GameObject go = NGUITools.AddChild(iconGrid.gameObject,iconItem);
        iconItem.SetActive(false);
        // The name is this entry's index in iconList, which OnPressIconFaceEvent parses back to
        // look the resource up.
        go.name = i.ToString();
        UISprite spr = go.GetComponentInChildren<UISprite>();
        spr.spriteName = strText;
        iconList.Add(strText);

        UIEventListener.Get(go).onClick = OnPressIconFaceEvent;
    }


    private void CreateWordFaceList(string strText,int i){
        wordItem.SetActive(true);
        GameObject go = NGUITools.AddChild(wordGrid.gameObject,wordItem);
        wordItem.SetActive(false);
        go.name = i.ToString();
        UILabel text = go.GetComponentInChildren<UILabel>();
        text.text = strText;
        wordList.Add(strText);

        UIEventListener.Get(go).onClick = OnPressWordFaceEvent;
    }



    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        tab.Open(this);

        string strTab = "";
        if(args != null && args.Length > 0)
        {
            // args[0] must hold a boxed int, because the unboxing cast throws otherwise. The enum
            // name picks the tab, and with no argument an empty name is passed.
            strTab = ((UIFaceType)(int)args[0]).ToString();
        }
        tab.SwitchTo(strTab);
    }


    private void OnPressIconFaceEvent(GameObject go)
    {
        int nValue = 0;
        // Names that do not parse as integers are ignored. The window is closed before the event
        // carries the icon's resource string.
        if(int.TryParse(go.name,out nValue))
        {
            UIManager.Instance().CloseWindow(this);
            CSystemEventManager.Invoke(ESystemEventType.IconFaceInput,iconList[nValue]);
        }
    }

    private void OnPressWordFaceEvent(GameObject go)
    {
        int nValue = 0;
        if(int.TryParse(go.name,out nValue))
        {
            // Same flow as icon presses, but reads wordList and raises WordFaceInput.
            UIManager.Instance().CloseWindow(this);
            CSystemEventManager.Invoke(ESystemEventType.WordFaceInput,wordList[nValue]);
        }
    }

}
