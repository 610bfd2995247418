/*
 * Shows the five-slot team bar and the title of the selected member. OnOpen refreshes the icons,
 * enters ModelView and wires its callbacks. Focusing a member selects it, and tapping the current
 * model shows properties or, for an empty slot, opens team change or the unlock-level tip. Icon
 * clicks follow the same rules, and both paths share SelectMember in FormationDataManager.
 */
using UnityEngine;

// 小队成员信息
public class Team : WinItem
{
	/// <summary>
	/// Must match the children 0 to 4 under TeamIcons/Current, and CurrentFormation needs at least
	/// this many entries.
	/// </summary>
	const int Num = 5;
	private Transform Title;
	private UILabel name;
	private UILabel power;
	private HeroIconItem[] heroIcons = new HeroIconItem[Num];

	protected override void OnInit ()
	{
		base.OnInit ();
		InitItem ();
		SetTeamIcons ();
	}


	private void InitItem()
	{
		// The title sits beside this item under its parent and stays hidden until SetHero receives
		// a unit.
		Title = transform.parent.FindChild ("Title");
		name = Title.FindChild ("Name").GetComponent<UILabel> ();
		power = Title.FindChild ("Power").GetComponent<UILabel> ();
		Title.gameObject.SetActive (false);
	}

	protected override void OnOpen (object[] args)
	{
		base.OnOpen (args);
		UpdateTeamIcons ();
		ModelView.Enter (mv =>
		{
			mv.SetTeam ();
			mv.ShowModel ((ModelViewType)MonoSingleton<FormationDataManager>.instance.SelectMember, null);

			mv.OnTeamMemberFocus = (int index) =>
			{
				// Ignored while the tab is hidden. Refocusing the selected slot refreshes it
				// without the sound, while a new slot hides the property panel first.
				if (!gameObject.activeInHierarchy) return;
				FormationUnit unit =  MonoSingleton<FormationDataManager>.instance.GetFormationUnitByPos(index);
				if (MonoSingleton<FormationDataManager>.instance.SelectMember == index)// 选中同样的英雄强制刷新
				{
					OnHeroReset(unit);
				}
				else 
				{
					MonoSingleton<FormationDataManager>.instance.SelectMember = index;

					if( unit != null)
					{
						OnHeroChanged (unit);
					}
					else
					{
						OnHeroChanged (null);
					}
				}
			};

			mv.OnNext = null;
			mv.OnPrev = null;
			System.Action<Transform, int> func = (trans, i) => 
			{
				// The tapped transform's parent name is parsed as a ModelViewType. Unparsable
				// names give Max and are ignored, as are taps on a model other than the current
				// one.
				ModelViewType type = Utils.ToEnum<ModelViewType>(trans.parent.name, ModelViewType.Max);
				if (type != ModelViewType.Max && type == mv.CurType)
				{
					UITeam.instance.ShowProperty();
					Hero hero = mv.CurHero;
					// A slot with a hero only shows properties, and the rest runs for an empty
					// slot.
					if(hero != null)
						return;

					int index = ModelView.Current.CurMemberIndex;
					if (index != -1)
					{
						int lev = MonoSingleton<FormationDataManager>.instance.GetMemberOpenLevel(index);
						// An open level of -1 means the slot is unlocked, so the team change
						// window opens; otherwise the tip shows the level needed.
						if (lev == -1)
						{
							UIManager.Instance().OpenWindow(WinID.UITeamChange, null, new object[]{index});
						}
						else 
						{
							UITipManager.Instance().ShowTip(11103, null, null, null, null, 3, lev);
						}
					}
				}
			};
			mv.OnModelTab = func;

			// Swiping between models is off and the camera is static, so members change only
			// through focus or the icons.
			mv.SwipeEnabled = false;
            Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;

			// 增加HeroUpgrade引导
			MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.TapModel);
			MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickIcon);

			MonoSingleton<GuideMgr>.instance.GuideHeroUpgrade1();
            MonoSingleton<GuideMgr>.instance.GuideHeroEvolve1();
            MonoSingleton<GuideMgr>.instance.GuideFormation2();
		});
	}

#region UI事件处理

	private void OnHeroChanged(FormationUnit unit)
	{
		//先收起装备界面
		UITeam.instance.HideProperty();

		SetHero (unit);
	}

	private void OnHeroReset(FormationUnit unit)
	{
		SetHero (unit, false);
	}

	//播放选择音效
	private void SetHero(FormationUnit unit, bool playSound = true)
	{
		Title.gameObject.SetActive (unit != null);
		if (unit != null)
		{
			// A quality bonus above 0 is appended, so 2 gives the name followed by " + 2", while 0
			// or less adds nothing.
			string str = unit.QualityPerformance <= 0 ? string.Empty : " + "+ unit.QualityPerformance;
			name.text = string.Format ("{0}{1}{2}", BagGoods.GetColorTextOfQualityType (unit.qualityType),
				unit.name, str);
			power.text = string.Format ("{0}：{1}", Config.Instance.GetTextById (13005), unit.power);

			// Slot 0 shows headerMark and any other slot shows setHeader, and both hide when no
			// unit is given.
			bool b = MonoSingleton<FormationDataManager>.instance.SelectMember == 0;
			UITeam.instance.setHeader.SetActive (!b);
			UITeam.instance.headerMark.SetActive (b);

			if(playSound)
				Utils.PlayEffectSound( Main.audio , unit.templateID.ToString() , "@" ) ;
		}
		else 
		{
			UITeam.instance.setHeader.SetActive (false);
			UITeam.instance.headerMark.SetActive (false);
		}

		// The selection highlight follows SelectMember, even for an empty slot.
		for (int i = 0; i < heroIcons.Length; ++i)
		{
			heroIcons[i].Selected = (i == MonoSingleton<FormationDataManager>.instance.SelectMember);
		}
	}

#endregion

	private void SetTeamIcons()
	{
		Transform trans = transform.FindChild ("TeamIcons/Current");
		for (int i = 0; i < Num; i++)
		{
			heroIcons[i] = trans.FindChild (i.ToString()).GetComponent<HeroIconItem> ();
			heroIcons[i].Init ();
			UIEventListener.Get (heroIcons[i].gameObject).onClick = OnHeroIcon;
		}
	}

	private void UpdateTeamIcons()
	{
		FormationUnit[] units = MonoSingleton<FormationDataManager>.instance.CurrentFormation;
		for (int i = 0; i < Num; ++i)
		{
			// Empty slots show the unlock level when locked or the add marker when open, with
			// every hero detail cleared and ID set to 0.
			if (units[i] == null)
			{
				int lev = MonoSingleton<FormationDataManager>.instance.GetMemberOpenLevel(i);
				if (lev !=  -1)
				{
					heroIcons[i].OpenLev = lev.ToString();
					heroIcons[i].EnableAdd = false;
				}
				else 
				{
					heroIcons[i].OpenLev = string.Empty;
					heroIcons[i].EnableAdd = true;
				}

				heroIcons[i].EnableProfession = false;
				heroIcons[i].EnableQuality = false;
				heroIcons[i].EnableIcon = false;
				
				heroIcons[i].QualityNum = string.Empty;
				heroIcons[i].Level = string.Empty;
				heroIcons[i].ID = 0;
				continue;
			}

			if(MonoSingleton<FormationDataManager>.instance.SelectMember == i)
			{
				heroIcons[i].Selected =  true;
			}
			else
			{
				heroIcons[i].Selected = false;
			}
			
			heroIcons[i].EnableAdd = false;
			heroIcons[i].EnableProfession = true;
			heroIcons[i].EnableQuality = true;
			heroIcons[i].EnableIcon = true;
			
			heroIcons[i].Icon = units[i].icon;
			// A quality bonus of 0 or less shows nothing.
			heroIcons[i].QualityNum = units[i].QualityPerformance > 0 ? string.Format("+{0}",
				units[i].QualityPerformance) : string.Empty ;
			heroIcons[i].Quality = BagGoods.GetIconOfQualityType(units[i].qualityType);
			heroIcons[i].Profession = BagGoods.GetProfessionIcon(units[i].Profession);
			heroIcons[i].OpenLev = string.Empty;
			heroIcons[i].Level = string.Format("Lv:{0}", units[i].lev);
			heroIcons[i].ID = units[i].onlyID;
		}
	}

	private void OnHeroIcon(GameObject go)
	{
		int index;
		// Icons are named by slot index, so names that don't parse are ignored.
		if (int.TryParse (go.name, out index))
		{
			//如果头像对应位置没开启显示开启等级
			int lev = MonoSingleton<FormationDataManager>.instance.GetMemberOpenLevel (index);
			if (lev !=  -1)
			{
				UITipManager.Instance().ShowTip(11103, null, null, null, null, 3, lev);
				return;
			}

			//如果当前头像对应的Hero为空，则打开小队成员界面
			FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnitByPos (index);
			// An empty unlocked slot opens team change. A filled, unselected slot becomes
			// selected, and the model switches only when the current scene is a ModelView.
			if(unit == null)
			{
				UIManager.Instance().OpenWindow(WinID.UITeamChange, null, new object[] {(ModelViewType)index});
			}
			else if(index != MonoSingleton<FormationDataManager>.instance.SelectMember )
			{
				MonoSingleton<FormationDataManager>.instance.SelectMember = index;

				//模型预览界面的模型是通过选择头像切换的，需要通知模型界面模型选择
				ModelView view = SceneManager.CurrentScene as ModelView;
				if(view != null)
				{
					view.ShowModel((ModelViewType)index);
					OnHeroChanged (unit);
				}
			}
		}
	}
}
