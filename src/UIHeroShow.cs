/*
 * Shows one hero in a window: name and stat labels, two skill slots, a draggable 3D model, six
 * quality buttons and a lock button. OnOpen reads the hero (or a collection ID) from args[0] and a
 * show type from args[1]. It then fills the quality buttons, spawns the model, sets which widgets
 * are visible and fills the labels and skills. Each quality button carries a template ID in its
 * GameObject name; clicking it rebuilds the hero from that template. The LockHero and SaveSkill
 * events refresh the window only while it is active and a hero is set.
 */
using System;
using UnityEngine;


public class UIHeroShow : UIWin
{
	/// <summary>
	/// Must equal the length of btnIDs and the six colour lookups in UpdateBtns(int).
	/// </summary>
	const int BtnNum = 6;
	/// <summary>
	/// Skill slots are child nodes named "0" and "1"; the index is passed to GetSkillID and
	/// OnSkillIcon.
	/// </summary>
	const int SkillNum = 2;
	Transform heroModel;
	GameObject tip;
	Transform skillRoot;
	/// <summary>
	/// Each button's name holds a template ID as text; "0" means no hero for that quality, and
	/// OnButtons ignores it.
	/// </summary>
	GameObject[] btns = new GameObject[BtnNum];
	GameObject btnLock;
    GameObject btnStrategy;
    UILabel btnlockName;
    UILabel name;
	UILabel profession;
	UILabel command;
	UILabel level;
	UILabel power;
	UILabel life;
	UILabel attack;
	UILabel magDefence;
	UILabel phDefence;
	UIMain uiMain;
	/// <summary>
	/// Text IDs for the button labels, matched to btns by index.
	/// </summary>
	int[] btnIDs = { 29012, 29013, 29014, 29015, 29016, 29028 };
	Transform btnsRoot;
	/// <summary>
	/// Degrees of rotation applied on each FixedUpdate; set by drag and zeroed on release.
	/// </summary>
	float y;
	/// <summary>
	/// Hero on display, replaced by OnOpen and OnButtons and read by every click handler.
	/// </summary>
	Hero hero;

	UIHeroShowType heroShowType = UIHeroShowType.HeroLockShow;
	HeroPropertyItem[] skillInfo = new HeroPropertyItem[SkillNum];
	/// <summary>
	/// Spawned model instance; it is despawned before a new spawn and on close.
	/// </summary>
	Model oldModel;

	/// <summary>
	/// Order matters: InitItem finds skillRoot, which SetSkillIcons uses, and SetButtons fills
	/// btns, which OnOpen's UpdateBtns calls write to.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();

		uiMain = (UIMain)UIManager.GetUI(WinID.UIMain);
		InitItem();

		SetSkillIcons();
		SetButtons();
		CSystemEventManager.AddListener(ESystemEventType.LockHero, OnLockHero);
		CSystemEventManager.AddListener(ESystemEventType.SaveSkill, OnSaveSkill);
	}

	/// <summary>
	/// Removes the listeners that OnInit added, so the event manager no longer calls into a
	/// destroyed window.
	/// </summary>
	void OnDestroy()
	{
		CSystemEventManager.RemoveListener(ESystemEventType.LockHero, OnLockHero);
		CSystemEventManager.RemoveListener(ESystemEventType.SaveSkill, OnSaveSkill);
	}

	private void OnSaveSkill(object obj)
	{
		if (gameObject.activeInHierarchy && hero != null)
		{
			UpdateSkillIcons(hero);
		}
	}

	void OnLockHero(object obj)
	{
		if (gameObject.activeInHierarchy && hero != null)
		{
			// Ends the lock button's cooldown started by its click handler; obj carries the new
			// lock state as a bool.
			Utils.StopCDWithGray(btnLock);
			bool isLock = (bool)obj;
			hero.locked = isLock;
			SetBtnLock(heroShowType, isLock);
		}
	}



	void InitItem()
	{
		heroModel = transform.FindChild("HeroModel");
		tip = transform.FindChild("Tip").gameObject;

		// 属性
		Transform property = transform.FindChild("Property");
		name = property.FindChild("Name").GetComponent<UILabel>();
		profession = property.FindChild("Profession").GetComponent<UILabel>();
		command = property.FindChild("Command").GetComponent<UILabel>();
		level = property.FindChild("Level").GetComponent<UILabel>();
		power = property.FindChild("Power").GetComponent<UILabel>();
		life = property.FindChild("Life").GetComponent<UILabel>();
		attack = property.FindChild("Attack").GetComponent<UILabel>();
		magDefence = property.FindChild("MagDefence").GetComponent<UILabel>();
		phDefence = property.FindChild("PhDefence").GetComponent<UILabel>();

		// 技能
		skillRoot = transform.FindChild("Skills");

		//增加锁定按钮
		btnLock = transform.FindChild("BtnLock").gameObject;
		btnlockName = btnLock.transform.FindChild("Label").GetComponent<UILabel>();

		// 各个按钮
		UIEventListener.Get(btnLock).onClick = (go) =>
		{
			// Returns early while the button's cooldown is running, which blocks repeated lock
			// requests.
			if (!Utils.CheckCDWithGray(go, 2))
			{
				return;
			}
			if (hero != null)
			{
				// The new lock state comes back through the LockHero event, handled by OnLockHero.
				HeroDataManager.instance.SendToServerLockHero(hero.onlyID);
			}
		};
		UIEventListener.Get(heroModel.gameObject).onDrag = (go, delta) =>
		{
			// For example, a drag of delta.x = 10 gives y = -4, so the model turns -4 degrees
			// every FixedUpdate until the press ends.
			y = -delta.x * 0.4f;
		};
		UIEventListener.Get(heroModel.gameObject).onPress = (go, down) =>
		{
			if (!down)
			{
				y = 0;
			}
		};
        //增加攻略按钮
        btnStrategy = transform.FindChild("strategy").gameObject;
        UIEventListener.Get(btnStrategy).onClick = (go) =>
        {
			if (!Utils.CheckCDWithGray(go, 2))
			{
				return;
			}
			// Opens the collection window for this hero's ID.
			UIManager.Instance().OpenWindow(WinID.UICollect, null, hero.ID);
        };

        // 右上角的关闭按钮
        var close = transform.FindChild("close").gameObject;
        UIEventListener.Get(close).onClick = go => UIManager.Instance().CloseWindow(this);
        UIEventListener.Get(transform.FindChild("BtnIntroduce").gameObject).onClick = go =>
        {
            if (hero != null)
                UIManager.Instance().OpenWindow(WinID.UIHeroIntroduce, null, hero.GetInfo());
        };
    }

	void SetButtons()
	{
		btnsRoot = transform.FindChild("Bottom/Buttons");
		// The loop below reads children 0 to BtnNum-1, so the node must hold that many children
		// after this call.
		Utils.CopyFixNumChild(btnsRoot, BtnNum);
		for (int i = 0; i < BtnNum; i++)
		{
			GameObject go = btnsRoot.GetChild(i).gameObject;
			btns[i] = go;
			UILabel lab = go.GetComponentInChildren<UILabel>();
			lab.textID = btnIDs[i];
			UIEventListener.Get(go).onClick =  OnButtons;

		}
		// Lays out the grid again after the children are set up.
		btnsRoot.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Reads six template IDs from one collection row, one per colour, and stores each in its
	/// button's name. A button is enabled only when its ID is above 0; for example, green = 0 gives
	/// the name "0" and a disabled button.
	/// </summary>
	void UpdateBtns(int key)
	{
		Property p = HelperDataManager.instance.CollectConfig[key];
		int white = p.GetProperty<int>(PID.White);
		int green = p.GetProperty<int>(PID.Green);
		int blue = p.GetProperty<int>(PID.Blue);
		int purple = p.GetProperty<int>(PID.Purple);
		int orange = p.GetProperty<int>(PID.Orange);
		int red = p.GetProperty<int>(PID.Red);
		btns[0].name = white.ToString();
		btns[1].name = green.ToString();
		btns[2].name = blue.ToString();
		btns[3].name = purple.ToString();
		btns[4].name = orange.ToString();
		btns[5].name = red.ToString();

		Utils.SetButtonEanble(btns[0], white > 0 ? true : false);
		Utils.SetButtonEanble(btns[1], green > 0 ? true : false);
		Utils.SetButtonEanble(btns[2], blue > 0 ? true : false);
		Utils.SetButtonEanble(btns[3], purple > 0 ? true : false);
		Utils.SetButtonEanble(btns[4], orange > 0 ? true : false);
		Utils.SetButtonEanble(btns[5], red > 0 ? true : false);

	}

	/// <summary>
	/// Enables only the button at index key-1. For example, a key of 3 enables btns[2]. Every name
	/// is set to "0", so clicks on these buttons do nothing.
	/// </summary>
	void UpdateBtns(QualityType type)
	{
		int key = (int)type;
		for (int i = 0; i < BtnNum; i++)
		{
			btns[i].name = "0";
			Utils.SetButtonEanble(btns[i], i == (key - 1));
		}
	}

	/// <summary>
	/// A name that fails to parse also leaves templateID at 0 and returns. Only the property labels
	/// are refreshed; the model and skills stay as they were.
	/// </summary>
	void OnButtons(GameObject go)
	{
		int templateID = 0;
		int.TryParse(go.name, out templateID);
		if (templateID == 0)
		{
			return;
		}
		hero = BagDataManager.instance.Create<Hero>(templateID);
		if (hero == null)
		{
			return;
		}
		UpdateProperty(hero);
	}

	void FixedUpdate()
	{
		if (oldModel)
			oldModel.transform.Rotate(0, y, 0, Space.Self);
	}

	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
		// Expects args[0] to be a Hero or a collection ID, and args[1] to be the boxed show type.
		if (args == null || args.Length < 2)
		{
			return;
		}
		try
		{
			// Unboxes to int first, because the enum cannot be unboxed straight from a boxed int.
			heroShowType = (UIHeroShowType)(int)(args[1]);
            if (heroShowType == UIHeroShowType.HeroMapShow || heroShowType == UIHeroShowType.HeroMapHide)
            {
                int collectID = 0;
                // True only when args[0] is a boxed int, which is then treated as a collection row
                // key; the hero is built from that row's White template.
                if (ReferenceEquals(args[0].GetType(), collectID.GetType()))
                {
                    collectID = (int)(args[0]);
                    int templateID = HelperDataManager.instance.CollectConfig[collectID].GetProperty<int>(PID.White, 0);
                    hero = BagDataManager.instance.Create<BagGoods>(templateID) as Hero;
                    UpdateBtns(collectID);
                }
                else
                {
                    hero = (Hero)args[0];
                    // A key of 0 means no row was found, and the buttons are left unchanged.
                    int key = GetHeroKeyInCollectTable(hero);
                    if (key != 0)
                    {
                        UpdateBtns(key);
                    }
                }
            }
            else
            {
                // Outside the map types, args[0] must be a Hero, and the buttons follow its
                // quality.
                hero = (Hero)args[0];
                UpdateBtns(hero.qualityType);
            }
			// Every step below needs hero to be set.
			SetModel(ModelViewType.Hero, hero);
			SetBtnLock(heroShowType, hero.locked);
			UpdateProperty(hero);
			UpdateSkillIcons(hero);
		}
		catch (Exception e)
		{
			// Any failure is logged, and the window keeps whatever state was set before it.
			Main.LogException(e);
		}
	}



	/// <summary>
	/// Scans rows in order and returns the key of the first row whose Hero value (default 1)
	/// matches the template ID, or 0 if none match.
	/// </summary>
	int GetHeroKeyInCollectTable(Hero hero)
	{
		foreach (var item in HelperDataManager.instance.CollectConfig)
		{
			if (Property.Get<int>(HelperDataManager.instance.CollectConfig, item.Key, PID.Hero, 1) == hero.templateID)
			{
				return item.Key;
			}
		}
		return 0;
	}

	void SetSkillIcons()
	{ 
		for (int i = 0; i < SkillNum; i++)
		{
			// Slots are found by the child names "0" and "1".
			skillInfo[i] = skillRoot.FindChild(i.ToString()).GetComponent<HeroPropertyItem>();
			skillInfo[i].Init();
		}

		// 怒气技增加一个技能详情按钮
		GameObject detail = skillRoot.FindChild("2").gameObject;
		UIEventListener.Get(detail).onClick = (go) =>
		{
			UIManager.Instance().OpenWindow(WinID.UIHeroRelation, null, hero, 0);
		};
	}

	// 技能 
	void UpdateSkillIcons(Hero hero)
	{

		// A skill ID with no config row clears the name, shows a placeholder icon and removes the
		// slot's click handler.
		for (int i = 0; i < SkillNum; i++)
		{
			skillInfo[i].Open(this);
			int skillID = GetSkillID(hero, i);
			Property skill = Config.instance.GetRow(Config.Table.Skill, skillID);
			if (skill != null)
			{
				QualityType type = Config.GetSillQualityTypeByID(skillID);
				// The skill name is prefixed with its quality colour text.
				skillInfo[i].Name = BagGoods.GetColorTextOfQualityType(type) + Config.Instance.GetTextById(skill.GetProperty<int>(PID.Name));
				skillInfo[i].Icon = skill.GetProperty<string>(PID.Icon, string.Empty);
				UIEventListener.Get(skillInfo[i].gameObject).onClick = OnSkillIcon;
			}
			else
			{
				skillInfo[i].Name = string.Empty;
				skillInfo[i].Icon = "jinengdi";
				UIEventListener.Get(skillInfo[i].gameObject).onClick = null;
			}
		}
	}

	/// <summary>
	/// Position 0 is the fury skill; every other position maps to the active skill.
	/// </summary>
	int GetSkillID(Hero hero, int pos)
	{
		switch (pos)
		{
			case 0:
				return hero.FurySkill;
			case 1:
				return hero.ActiveSkill;
			default:
				return hero.ActiveSkill;
		}
	}

	void OnSkillIcon(GameObject go)
	{
		int pos;
		// The slot's GameObject name gives its position.
		if (int.TryParse(go.name, out pos))
		{
			switch (pos)
			{
				case 0: // 怒气
					UIManager.Instance().OpenWindow(WinID.UIFurySkill, null, hero);
					break;
				case 1: // 主动技能
					UIManager.Instance().OpenWindow(WinID.UISkillInfo, null, hero);
					break;
			}
		}
	}


	void UpdateProperty(Hero hero)
	{
		profession.text = Config.instance.GetTextById(hero.ProfessionDesID);
		// For example, a QualityPerformance of 2 shows the name followed by " + 2"; 0 or less adds
		// nothing.
		string extra = hero.QualityPerformance <= 0 ? string.Empty : " + " + hero.QualityPerformance;
		name.text = string.Format("{0}{1}{2}",
		BagGoods.GetColorTextOfQualityType(hero.qualityType), hero.name, extra);
		power.text = string.Format("{0}：{1}", Config.Instance.GetTextById(13005), hero.power);
		level.text = string.Format("{0}：{1}", Config.Instance.GetTextById(13006), hero.lev);
		command.text = string.Format("{0}：{1}", Config.Instance.GetTextById(13004), hero.Command);

		//计算英雄得属性加成
		life.text = HeroDataManager.instance.GetHP(hero);
		attack.text = HeroDataManager.instance.GetAttack(hero);
		phDefence.text = HeroDataManager.instance.GetPhyDefence(hero);
		magDefence.text = HeroDataManager.instance.GetMagDefence(hero);

	}

	/// <summary>
	/// Sets widget visibility for each show type; isLock only changes the label in HeroLockShow.
	/// The Hide types hide the model and show the tip and strategy button.
	/// </summary>
	void SetBtnLock(UIHeroShowType type, bool isLock)
	{
		switch (type)
		{
			case UIHeroShowType.HeroMapShow: //地图界面
				btnLock.SetActive(false);
				btnsRoot.parent.gameObject.SetActive(true);
				heroModel.gameObject.SetActive(true);
                NGUITools.SetActive(btnStrategy, false);
                tip.SetActive(false);
				break;
			case UIHeroShowType.HeroMapHide: //地图界面
				btnLock.SetActive(false);
				btnsRoot.parent.gameObject.SetActive(true);
				heroModel.gameObject.SetActive(false);
                NGUITools.SetActive(btnStrategy, true);
                tip.SetActive(true);
				break;
			case UIHeroShowType.HeroLockShow: //英雄抽取
				btnLock.SetActive(true);
				btnsRoot.parent.gameObject.SetActive(false);
				heroModel.gameObject.SetActive(true);
                NGUITools.SetActive(btnStrategy, false);
				tip.SetActive(false);
				if (isLock)
				{
					btnlockName.text = Config.Instance.GetTextById(13112);
				}
				else
				{
					btnlockName.text = Config.Instance.GetTextById(13111);
				}
				break;
			case UIHeroShowType.HeroShow: //图鉴
				btnLock.SetActive(false);
				btnsRoot.parent.gameObject.SetActive(true);
				heroModel.gameObject.SetActive(true);
                NGUITools.SetActive(btnStrategy, false);
				tip.SetActive(false);
				break;
			case UIHeroShowType.HeroHide: //图鉴
				btnLock.SetActive(false);
				btnsRoot.parent.gameObject.SetActive(true);
				heroModel.gameObject.SetActive(false);
                NGUITools.SetActive(btnStrategy, true);
                tip.SetActive(true);
				break;
		}
	}

	void SetModel(ModelViewType type, Hero hero)
	{
		// A null hero or a negative ResID skips everything, and the current model is kept.
		int modelID = hero == null ? -1 : hero.ResID;
		if (modelID >= 0)
		{
			if (oldModel)
			{
				// The old model is moved to layer 10 before it is despawned; a new model is put on
				// layer 8.
				Utils.SetLayer(oldModel.gameObject, 10);
				oldModel.Despawn();
				oldModel = null;
			}
			// oldModel is set only in the callback; if spawning fails it stays null, and
			// FixedUpdate skips rotation.
			Model.Spawn(modelID, heroModel, GamePoolType.ShowModel, model =>
			{
				if (!model)
				{
					Main.LogError(string.Format("create model{0} failed!", modelID));
					return;
				}
				oldModel = model;
				Transform trans = model.transform;
				// Turns the model 180 degrees around the Y axis.
				trans.localEulerAngles = new Vector3(0, 180, 0);
				model.name = modelID.ToString();
				Utils.SetLayer(model.gameObject, 8);
			});
		}
	}

	protected override void OnClose()
	{
		base.OnClose();
		// Releases the model so the next OnOpen spawns a fresh one; hero itself is kept.
		if (oldModel)
		{
			Utils.SetLayer(oldModel.gameObject, 10);
			oldModel.Despawn();
			oldModel = null;
		}
	}

}
