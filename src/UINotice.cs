/*
 * Shows the notice window. It loads every Notice table row into a list, builds one clickable title
 * per entry from a template object, and shows the selected entry's title and text. Each title
 * object is named by its list index, which ties together the list, the child order under TypeList
 * and curSel. Closing destroys the window and then chains into the sign-in and welfare prompts.
 * AutoOpen opens the window once, one second later, if no guide is running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//公告界面
public class UINotice : UIWin
{
	List<NoticeData> listNoticeData = new List<NoticeData>();
	//10个菜单
	const int MaxNoticeNum = 10;
	GameObject[] listNoticeName = new GameObject[MaxNoticeNum];
    class NoticeData
    {
        public string title;
        public string overIcon;
        public string content;
    }
	enum NoticeType
	{
		NoLink,
		Recharge,
		GetCard,
		Max
	}
    UILabel labelTitle;
	UILabel labelContent;
	Transform uiTable;
	int curSel;
    protected override void OnInit()
	{
		base.OnInit();
		InitItem();
    }
    void InitItem()
    {
		GameObject goClose = transform.FindChild("BtnClose").gameObject;
		labelContent = transform.Find("NoticesRoot/Content/Label_Content").GetComponent<UILabel>();
		labelTitle = transform.Find("NoticesRoot/Label_Name").GetComponent<UILabel>();
		ReadNoticeFromConfig();
		InitControlByData();
		// Selection starts on the first notice; an empty Notice table leaves nothing to display.
		curSel = 0;
		if (listNoticeData.Count > 0)
			UpdateDisplay();
		UIEventListener.Get(goClose).onClick = go =>
		{
			CloseUI();
		};
		UIEventListener.Get(transform.Find("Close").gameObject).onClick = go =>
		{
			CloseUI();
		};

    }
	void CloseUI()
	{
		UIManager.Instance().Destroy(WinID.UINotice);
		// The welfare prompt opens only when the sign-in prompt reports true.
		UIAct.TryToOpenSignGUI(isbool => {
			if (isbool) UIAct.TryTopenWelfareOfWorld();
		});

	}
	void ReadNoticeFromConfig()
	{
		Dictionary<int,Property> table = Config.instance.GetTable(Config.Table.Notice);
		// Rows are added in the dictionary's enumeration order. A missing name or text id falls
		// back to -1 before the text lookup.
		foreach (int id in table.Keys) {
			string icon = Config.Instance.GetColumn<string>(Config.Table.Notice, id, PID.Icon, string.Empty);
			int title = Config.Instance.GetColumn<int>(Config.Table.Notice, id, PID.Name, -1);
			int text = Config.Instance.GetColumn<int>(Config.Table.Notice, id, PID.Text, -1);
			NoticeData temp = new NoticeData();
			temp.title=Config.instance.GetTextById(title);
			temp.content=Config.instance.GetTextById(text);
			temp.overIcon=icon;
			listNoticeData.Add(temp);
		}
	}
	//初始化左边栏
	void InitControlByData()
	{
		Transform parent = transform.Find("NoticesRoot/TypeList");
		// DestroyImmediate is needed here: a deferred Destroy leaves childCount unchanged until
		// the frame ends, so the loop would not finish.
		while (parent.childCount > 0)
		{
			DestroyImmediate(parent.GetChild(0).gameObject);
		}
		GameObject templete = transform.Find("NoticesRoot/ItemTemplate").gameObject;
		for (int i = 0; i < listNoticeData.Count;i++ )
		{
			GameObject go = GameObject.Instantiate(templete) as GameObject;
			go.SetActive(true);
			// OnClickTitle parses this index name back into curSel.
			go.name = i.ToString();
			go.transform.parent = parent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.transform.Find("name").GetComponent<UILabel>().text = listNoticeData[i].title;
			go.transform.Find("over").GetComponent<UISprite>().spriteName = listNoticeData[i].overIcon;
			go.transform.Find("sel").gameObject.SetActive(false);
			UIEventListener.Get(go).onClick = OnClickTitle;
		}
		parent.GetComponent<UIGrid>().Reposition();
	}
	//界面更新
	void UpdateDisplay()
	{

		Transform tableTitle = transform.Find("NoticesRoot/TypeList");
		for (int i = 0; i < tableTitle.childCount; i++)
		{
			tableTitle.GetChild(i).Find("sel").gameObject.SetActive(false);
			tableTitle.GetChild(i).Find("name").GetComponent<UILabel>().color = new Color(175f/255f,125f/255f,45f/255f,1);
		}
		// Every title is reset to the unselected colour first, so only curSel ends up highlighted.
		// curSel must be a valid index.
		tableTitle.GetChild(curSel).Find("sel").gameObject.SetActive(true);
		tableTitle.GetChild(curSel).Find("name").GetComponent<UILabel>().color = new Color(1,1,0,1);
		SetContent(listNoticeData[curSel].title, listNoticeData[curSel].content);
	}
	void OnClickTitle(GameObject go)
	{
		// Clicking the already selected title does nothing.
		int index = int.Parse(go.name);
		if (index == curSel)
			return;
		curSel = index;
		UpdateDisplay();
	}
	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
	}
	void SetContent(string title,string content)
	{
		labelTitle.text = title;
		labelContent.gameObject.SetActive(false);
		labelContent.text = content;
		labelContent.gameObject.SetActive(true);
	}
	static bool autoOpened = false;
	public static void AutoOpen()
	{
		// The static flag makes this one-shot per run, even when a guide was active and nothing
		// opened.
		if (autoOpened)
			return;
		autoOpened = true;
		if (MonoSingleton<GuideMgr>.instance.Current == null)
		{
			// Invoke finds the method by its name, so this string must match autoOpen below.
			UIManager.SafeGetUI<UINotice>().Invoke("autoOpen", 1f);
		}
	}
	public void autoOpen()
	{
		UIManager.Instance().OpenWindow(WinID.UINotice);
	}
	static System.Action<bool> bbb;
}
