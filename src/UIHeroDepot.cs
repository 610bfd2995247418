/*
 * Lists heroes in one of two modes picked by the first open argument: choosing a hero for an
 * evolve (AddHero, which also needs a Hero as the second argument) or resolving heroes
 * (ResolveHero). InitPage maps each child UIPage by its GameObject name, parsed as a
 * UIHeroDepotType, and hooks OnItemLoad. OnOpen shows the matching page with SwitchTo, then fills
 * it through UpdatePage and Sort. Sort rebuilds the shared heroList from HeroDataManager, and the
 * page calls OnItemLoad for each row, which passes the row to LoadItem to fill a HeroDepotItem and
 * wire its button. Hero-list and UpdateGenericSoul events run Sort again while the current page is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIHeroDepot : UIWin
{
	/// <summary>
	/// Filled by InitPage; a lookup for a type with no child page of that name throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<UIHeroDepotType, UIPage> pages = new Dictionary<UIHeroDepotType, UIPage>();
	private UIPage[] itemPages = new UIPage[2];
	private UILabel tips;

	private UILabel topic;

	GameObject infoObj;
	UILabel info;

	/// <summary>
	/// Kept between opens, so an OnOpen call without arguments reuses the previous mode, or the
	/// enum default on the first open.
	/// </summary>
	private UIHeroDepotType pageType;

	/// <summary>
	/// One list is cleared and refilled by every Sort and handed to the page each time.
	/// </summary>
	List<Hero> heroList = new List<Hero>();

	/// <summary>
	/// Only written when a second argument is passed, so a hero from an earlier open stays set
	/// otherwise.
	/// </summary>
	Hero evolveHero;

	protected override void OnInit()
	{
		InitItem();
		InitPage();

		// The guide step advances once the open animation has finished, not when the window is
		// created.
		OnPlayOpenAnimEnd = () =>
		{
			MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
		};

		// Both events lead to the same refresh; they are removed again in OnDestroy.
		CSystemEventManager.AddListener(ESystemEventType.UpdateGenericSoul, OnUpdatePage);
		CSystemEventManager.AddListener(ESystemEventType.HeroListUpdate, OnUpdatePage);
	}

	void OnDestroy() 
	{
		CSystemEventManager.RemoveListener(ESystemEventType.UpdateGenericSoul, OnUpdatePage);
		CSystemEventManager.RemoveListener(ESystemEventType.HeroListUpdate, OnUpdatePage);
	}

	void InitItem()
	{
		GameObject btnClose = transform.FindChild("Close").gameObject;
		UIEventListener.Get(btnClose).onClick = (GameObject go) =>
		{
			UIManager.Instance().CloseWindow(this);
		};
		tips = transform.FindChild("Tips").GetComponent<UILabel>();
		topic = transform.FindChild("Title/Topic").GetComponent<UILabel>();

		infoObj = transform.FindChild("Top/Info").gameObject;
		info = infoObj.GetComponent<UILabel>();
	}


	void InitPage()
	{
		itemPages = this.GetComponentsInChildren<UIPage>();
		foreach(UIPage itemPage in itemPages)
		{
			// Enum.Parse throws ArgumentException for a child page whose name is not a
			// UIHeroDepotType member, and it runs outside the try block.
			UIHeroDepotType pageType = (UIHeroDepotType)Enum.Parse (typeof(UIHeroDepotType), itemPage.gameObject.name);
			pages[pageType] = itemPage;
			try
			{
				if (itemPage == null)
				{
					Main.LogError("there is no page");
					continue;
				}
				
				// If Init throws, hiding the page and hooking OnItemLoad are skipped for that
				// page, and the loop moves on to the next one.
				itemPage.Init();
				itemPage.gameObject.SetActive(false);
				itemPage.OnItemLoad = OnItemLoad;
			}
			catch (Exception e)
			{	
			}
		}
	}


	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
		if (args != null && args.Length > 0)
		{
			pageType = (UIHeroDepotType)args[0];

			if (args.Length >= 2) 
			{
				evolveHero = args[1] as Hero;
			}
		}

		// AddHero without a hero to evolve returns here, so no page is switched or filled.
		if (pageType == UIHeroDepotType.AddHero)
		{
			if (evolveHero == null)
				return;
		}

		SwitchTo(pageType);
		UpdatePage(pageType);
    }


    void SwitchTo(UIHeroDepotType type)
    {
        // Uses the same name-equals-enum rule as InitPage, so exactly the page named after the
        // type is shown.
        foreach (UIPage page in itemPages)
        {
            if (page.gameObject.name == type.ToString())
            {
                page.gameObject.SetActive(true);
            }
            else
            {
                page.gameObject.SetActive(false);
            }
        }
		switch (type)
		{
		case UIHeroDepotType.AddHero:
			pages[type].GoToPage(0);
			topic.text = Config.Instance.GetTextById(13140);

			infoObj.SetActive(true);
			info.text = Config.Instance.GetTextById(13138);
			break;
		case UIHeroDepotType.ResolveHero:
			topic.text = Config.Instance.GetTextById(13132);

			infoObj.SetActive(false);
			break;
		}
    }

	void UpdatePage(UIHeroDepotType type)
	{
        // Looks up the page through the field pageType; every caller passes pageType, so the page
        // and the sort mode agree.
        UIPage page = pages[pageType];
        page.Open(this);
        Sort(type);
    }

	void Sort(UIHeroDepotType type)
	{
		UIPage page = pages[pageType];

		switch(type)
		{
		// Keeps only the heroes that JudgeHeroCanUseEvolve accepts for evolveHero.
		case UIHeroDepotType.AddHero:
			heroList.Clear();
			foreach (Hero h in MonoSingleton<HeroDataManager>.instance.HeroList)
			{
				if (!MonoSingleton<HeroDataManager>.instance.JudgeHeroCanUseEvolve(evolveHero, h))
					continue;
				heroList.Add(h);
			}

			page.SetData(heroList);

			// The tip text is cleared when the list has rows and shows the empty-list text
			// otherwise.
			bool hasItem = heroList.Count > 0;
			if (hasItem)
			{
				tips.text = string.Empty;
			}
			else
			{
				tips.text = Config.instance.GetTextById(13138);
			}

			break;
		case UIHeroDepotType.ResolveHero:
			heroList.Clear();
			foreach (Hero h in MonoSingleton<HeroDataManager>.instance.HeroList)
			{
				// Skips active heroes and heroes with SummonNum 0; an inactive hero with SummonNum
				// 3 is listed.
				if (h.ActiveHero || h.SummonNum == 0)
					continue;
				heroList.Add(h);
			}
			page.SetData(heroList);

			hasItem = heroList.Count > 0;
			if (hasItem)
			{
				tips.text = string.Empty;
			}
			else
			{
				tips.text = Config.instance.GetTextById(29406);
			}

			break;
		}

		// Only when FromOpen is true does the list go back to its first page.
		if(FromOpen)
		{
			page.GoToPage(0);
		}
	}


	/// <summary>
	/// Both modes expect the row data to be a Hero; the flag passed to LoadItem selects the resolve
	/// layout.
	/// </summary>
	void OnItemLoad(Transform item, object data)
    {
        HeroDepotItem DepotItem = item.GetComponent<HeroDepotItem>();
        switch (pageType)
        {
		case UIHeroDepotType.AddHero:
			Hero hero = data as Hero;
			LoadItem(hero, DepotItem, false);
			break;
		case UIHeroDepotType.ResolveHero:
			Hero hero2 = data as Hero;
			LoadItem(hero2, DepotItem, true);
			break;
        }
        DepotItem.onPress = OnItemPress;
    }

	void LoadItem(Hero hero, HeroDepotItem cItem, bool resolveHero)
	{
		// A non-Hero row, or a row without a HeroDepotItem, is left unfilled.
		if (hero == null || cItem == null)
		{
			return;
		}

		cItem.Open(this, hero.templateID, hero);
		
		cItem.Icon = hero.ResID.ToString();
		
		// A QualityPerformance of 2 shows "+2"; 0 or less shows nothing.
		cItem.QualityNum = hero.QualityPerformance > 0 ? string.Format("+{0}", hero.QualityPerformance) 
            : string.Empty;
		
		cItem.Quality = BagGoods.GetIconOfQualityType(hero.qualityType);
		
		cItem.Profession = BagGoods.GetProfessionIcon(hero.baseHero.profession);
		
		cItem.Name = BagGoods.GetColorTextOfQualityType(hero.qualityType) + hero.name;
		if (!resolveHero)
		{
			cItem.BtnName = Config.Instance.GetTextById(13137);
			cItem.Command = string.Format("{0}:{1}", Config.Instance.GetTextById(13004), hero.Command);
			cItem.Level = string.Format("{0}:{1}/{2}", 
            Config.Instance.GetTextById(13006), hero.lev, hero.MaxLev);

			// Choosing a hero stores it with SetEvolveHero, closes this window and advances the
			// guide.
			UIEventListener.Get(cItem.Button).onClick = delegate(GameObject go) 
			{
                MonoSingleton<HeroDataManager>.instance.SetEvolveHero(hero);
                UIManager.Instance().CloseWindow(this);
				MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
			};
		}
		else
		{
			// The button is enabled only if the hero is neither in a formation nor locked; the
			// label checks formation first, so a hero that is both shows text 13134.
			bool onFormation = MonoSingleton<FormationDataManager>.instance.OnFormation(hero.onlyID);
			
			Utils.SetButtonEanble(cItem.Button, !onFormation && !hero.locked);
			
			cItem.BtnName = Config.Instance.GetTextById(onFormation ? 13134 : (hero.locked ? 13136 : 13125));
			
			cItem.Num = string.Format("{0}：{1}", Config.Instance.GetTextById(13133), hero.SummonNum);

			UIEventListener.Get(cItem.Button).onClick = delegate(GameObject go) 
			{
				if (hero == null)
					return;
				// Heroes of UR quality or higher ask for confirmation before the resolve request
				// is sent; lower qualities send it at once.
				if(hero.qualityType >= HeroQualityType.UR)
				{
					
					UITipManager.Instance().ShowTip(12020, delegate(bool isSure) 
					                                {
						if(isSure)
						{
							MonoSingleton<HeroDataManager>.Instance().SendToServerResolveHero(hero.onlyID);
						}
					}, null, null, null, 3f);
				}
				else
				{
					MonoSingleton<HeroDataManager>.Instance().SendToServerResolveHero(hero.onlyID);
				}
			};
		}
	}
	
	protected override void OnClose()
	{
		base.OnClose();
	}
	
	void OnItemPress(GameObject go, int ID, object data)
	{
		// Only a press on the child named "Icon" registers a detail provider, which returns
		// hero.GetInfo().
		if (go.name == "Icon")
		{
			Hero hero = data as Hero;
			UIDetail.AddListener(go, () => 
			{
				return hero.GetInfo();
			});

		}
	}

	void OnUpdatePage(object obj)
	{
		UIPage page = pages[pageType];

        // Events refresh only while the current page is active in the hierarchy.
        if (page && page.gameObject.activeInHierarchy)
		{
			Sort(pageType);
		}
	}
}
