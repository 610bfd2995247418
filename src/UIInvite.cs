/*
 * Drives the invite window. It shows this player's invite code with a copy button, takes a
 * friend's code to verify, and lists the reward rows in columns of three. OnInit prepares the data
 * and widgets once. It loads the reward table, creates the item clones and column grids, and then
 * fetches or shows the invite code. Each OnOpen hides the list, requests spread progress, and
 * fills and rearranges the items when the reply arrives. The column grids are created once in
 * OnInit, and each refresh moves the items into them.
 */
using UnityEngine;

public class UIInvite : UIWin {
	private GameObject btnCopy;
	private GameObject btnVerify;
	private GameObject btnClose;
	private UILabel inviteKey;
	private UIInput verityInput;
	private UIGrid uiGrid;

	private void InitItem()
	{
		btnCopy = transform.FindChild("Key/Button_Copy").gameObject;
		UIEventListener.Get(btnCopy).onClick = 
			delegate(GameObject go)
			{
				// Copying is skipped while the label is empty, for example before the invite code
				// has arrived.
				if (!string.IsNullOrEmpty(inviteKey.text))
				{
					Utils.CheckCDWithGray(btnCopy, 2.0f);
					PlatformPlugin.Instance.Call(U3DCallback.CopyText, null, inviteKey.text);
				}
				else
				{
					Main.LogError ("VerifyKey can't not Null");
				}
			};

		btnVerify = transform.FindChild("Key/Button_Checking").gameObject;
		UIEventListener.Get(btnVerify).onClick = 
			delegate(GameObject go)
			{
				// The cooldown is applied before the input is checked, so an empty submit still
				// greys the button.
				Utils.CheckCDWithGray(btnVerify, 2.0f);
				if(!string.IsNullOrEmpty(verityInput.text))
				{
					MonoSingleton<InviteDataManager>.Instance().VerifyInviteKeyCode(verityInput.text,
						(bool isSuccess) =>
					{
						if(isSuccess)
						{
							// These are text IDs: the first is shown for a successful check and
							// the second for any other result.
							UITipManager.Instance().ShowTip(15005);
						}
						else
						{
							UITipManager.Instance().ShowTip(27004);
						}
					});
				}
			};
		
		inviteKey = transform.FindChild("Key/Label_Key").GetComponent<UILabel>();
		
		verityInput = transform.FindChild("Key/FriendKey").GetComponent<UIInput>();

		
		btnClose = transform.FindChild("Button_Close").gameObject;
		UIEventListener.Get(btnClose).onClick = 
			delegate(GameObject go)
			{
				UIManager.Instance().CloseWindow(WinID.UIInvite);
			};
		
		uiGrid = transform.FindChild("Panel/UiGrid").GetComponent<UIGrid>();
		
		// The clone count is taken from every raw table row, while AddSubItemRoot sizes its
		// columns from inviteDataList.
		int cloneCount = MonoSingleton<InviteDataManager>.Instance().InviteConfig.Count;
		//生成奖励项
		Utils.CopyFixNumChild(uiGrid.transform, cloneCount);

		AddSubItemRoot();
	}
	
	#region override
	override protected void OnInit()
	{
		// Init must come before InitItem, because AddSubItemRoot counts inviteDataList to decide
		// how many columns to create.
		MonoSingleton<InviteDataManager>.Instance().Init();
		InitItem();
		// After InitItem, which finds the key's label.
		RequestInviteCode();
	}


	override protected void OnOpen(object[] args)
	{
		base.OnOpen(args);
		//没请求完就隐藏，请求完再显示列表
		NGUITools.SetActive(uiGrid.gameObject, false);
		// The list stays hidden until the progress reply arrives, so rows never show stale claim
		// flags.
		MonoSingleton<InviteDataManager>.Instance().SendRequestSpreadInfo(()=>
		  	{
				RefreshRewardList();
		});
	}
	#endregion
	
	//请求邀请码
	private void RequestInviteCode()
	{
		// A cached code is reused, so only the first opening in a session sends a request.
		if(string.IsNullOrEmpty(MonoSingleton<InviteDataManager>.Instance().InviteKey))
		{
			MonoSingleton<InviteDataManager>.Instance().GetInviteKeyFromServer(()=>
			   	{
					inviteKey.text = MonoSingleton<InviteDataManager>.Instance().InviteKey;
			});
		}
		else
		{
			inviteKey.text = MonoSingleton<InviteDataManager>.Instance().InviteKey;
		}
	}
	
	private void RefreshRewardList()
	{
		int count = MonoSingleton<InviteDataManager>.Instance().inviteDataList.Count;

		if(count == 0)
		{
			NGUITools.SetActive(uiGrid.gameObject, false);
			return;
		}
		NGUITools.SetActive(uiGrid.gameObject, true);
		InviteRewardItem[] InviteItemArray = uiGrid.transform.GetComponentsInChildren<InviteRewardItem>();
		// Items and rows are paired by index, so inviteDataList's type-grouped order decides where
		// each row appears. The loop assumes at least count items were found.
		for(int i = 0; i < count; i++)
		{
			InviteRewardItem item = InviteItemArray[i];
			item.transform.name = i.ToString();
			item.Init();
			item.Open(this);
			// Init and Open come first, because this assignment redraws the item and needs its
			// widgets and Parent.
			item.ConfigData = MonoSingleton<InviteDataManager>.Instance().inviteDataList[i];
		}
		CombinationItemAgain(InviteItemArray);
	}
	
	private void CombinationItemAgain(InviteRewardItem[] InviteItemArray)
	{
		uiGrid.arrangement = UIGrid.Arrangement.Horizontal;
		int k = 0;
		// GetComponentsInChildren also returns uiGrid itself, which is skipped by its name
		// "UiGrid".
		UIGrid[] itemRoots = uiGrid.transform.GetComponentsInChildren<UIGrid>();
		for(int j= 0; j < itemRoots.Length; j++)
		{
			if(itemRoots[j].transform.name == "UiGrid")
			{
				continue;
			}
			// Items are dealt three per column in order. For example, 7 items across ItemRoot0–2
			// give 3, 3 and 1.
			for(int n= 0; n < 3; n++)
			{
				if(k < InviteItemArray.Length)
				{
					InviteItemArray[k].transform.parent = itemRoots[j].transform;
					k++;
				}
			}
			itemRoots[j].Reposition();
		}
		uiGrid.Reposition();
	}
	
	private void AddSubItemRoot()
	{
		int index = MonoSingleton<InviteDataManager>.Instance().inviteDataList.Count;
		// This rounds up so a partial last column still gets a grid. For example, 7 rows give
		// ceil(7/3) = 3 roots.
		int rootCount = Mathf.CeilToInt((float)index / 3.0f);
		for(int i = 0; i < rootCount; i++)
		{
			GameObject tmp = new GameObject();
			tmp.transform.parent = uiGrid.transform;
			tmp.transform.localPosition = Vector3.zero;
			tmp.transform.localRotation = Quaternion.identity;
			tmp.transform.localScale = new Vector3(1, 1, 1);
			tmp.transform.name = "ItemRoot" + i;
			// Each new root is given the NGUI layer by name so it matches its siblings. If that
			// layer name is not defined, NameToLayer returns -1.
			tmp.layer = LayerMask.NameToLayer("layer_ngui2d");
			UIGrid grid = tmp.AddComponent<UIGrid>();
			grid.arrangement = UIGrid.Arrangement.Vertical;
			grid.cellHeight = 105.0f;
		}
	}
}
