/*
 * Shows the relations of one hero: up to four relation slots, each with an icon and a property
 * line, and for the selected slot up to five needed heroes or equipment items. OnOpen takes the
 * Hero from args[0] and a starting slot index from args[1]. It has HeroRelationData rebuild
 * listRelationData for that hero; UpdateDisplay then resets and fills the slots, and
 * SelectRelation fills the detail area. Active relations keep the prefab text color and full icon
 * color, and inactive ones are grayed. Sprites come from the atlases of the DynamicAtlas
 * component, indexed by AtlasType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroRelation : UIWin
{
	/// <summary>
	/// The prefab must hold Item1 to Item4 and prop1 to prop4 for the relations, and Item1 to Item5
	/// under NeedItems.
	/// </summary>
	private const int MaxRelationNum = 4;
	private const int MaxObjectNum = 5;
	/// <summary>
	/// The order must match the atlases array of DynamicAtlas; Num (4) is the count checked in
	/// InitItem.
	/// </summary>
	private enum AtlasType
	{
		RelationHero = 0,
		RelationEquipt,
		Hero,
		Equipt,
		
		Num,
	}
	class RelationItems
	{
		public GameObject parent;
		public UISprite frame;
		public UISprite icon;
		public UISprite sel;
		/// <summary>
		/// Mirrors the relation's isActive and tints the large relation icon in the detail area.
		/// </summary>
		public bool available;
	}
	class NeedItems
	{
		public GameObject parent;
		public UISprite icon;
		public UISprite frame;
		public UILabel name;
	}
	
	private UIAtlas[] atlasArray = new UIAtlas[(int)AtlasType.Num];

	private UILabel relationPropTip;
	private GameObject goRelationPropParent;
	private GameObject goNeedItemParent;

	private RelationItems[] relationItems = new RelationItems[MaxRelationNum];
	private UILabel[] relationPropArray = new UILabel[MaxRelationNum];
	/// <summary>
	/// Overwritten in each pass of the InitItem loop, so it ends as the color of the prop4 label.
	/// </summary>
	private Color colorProp = Color.black;

	private NeedItems[] needItems = new NeedItems[MaxObjectNum];

	private UISprite spriteRelationIcon;
	private UILabel labelRelationName;
	private UILabel labelRelationProp;

	/// <summary>
	/// Set to -1 on open, so the first SelectRelation always runs even if it gets the previous
	/// index.
	/// </summary>
	private int curSelRelation;
	List<HeroRelationData.RelationData> listRelationData;

	protected override void OnInit()
	{
		base.OnInit();
		InitItem();
	}

	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
		// With fewer than two arguments the previous display stays; args[1] must be a boxed int.
		if( args == null || args.Length < 2  )
		{
			return;
		}
		Hero heroData = (Hero)args[0];
		MonoSingleton<HeroRelationData>.instance.UpdateRelationData(heroData);
		listRelationData = MonoSingleton<HeroRelationData>.instance.listRelationData;
		
		curSelRelation = -1;
		UpdateDisplay();
		SelectRelation((int)args[1]);
	}

	void InitItem()
	{
		
		transform.Find("Top/title").gameObject.GetComponent<UILabel>().text = Config.instance.GetTextById(13144);

		for (int idx=0;idx<MaxRelationNum; ++idx )
		{
			relationItems[idx] = new RelationItems();
			// Slots are named Item1 to Item4, and OnSelectRelation parses that name back to index
			// N-1.
			relationItems[idx].parent = transform.Find("RelationItems/Grid/Item"+(idx+1)).gameObject;
			relationItems[idx].icon = transform.Find("RelationItems/Grid/Item"+(idx+1)+"/icon").gameObject.GetComponent<UISprite>();
			relationItems[idx].frame = transform.Find("RelationItems/Grid/Item"+(idx+1)+"/frame").gameObject.GetComponent<UISprite>();
			relationItems[idx].sel = transform.Find("RelationItems/Grid/Item"+(idx+1)+"/sel").gameObject.GetComponent<UISprite>();
			relationItems[idx].available = false;
			UIEventListener.Get(relationItems[idx].parent).onClick = OnSelectRelation;

			{
				relationPropArray[idx] = transform.Find ("RelationSummary/Prop/prop"+(idx+1)).gameObject.GetComponent<UILabel>();
				colorProp = relationPropArray[idx].color;
			}
		}

		goRelationPropParent = transform.Find ("RelationSummary").gameObject;
		goNeedItemParent = transform.Find ("NeedItems").gameObject;
		relationPropTip = transform.Find ("RelationSummary/tip").gameObject.GetComponent<UILabel> ();

		for (int idx=0;idx<MaxObjectNum; ++idx )
		{
			needItems[idx] = new NeedItems();
			needItems[idx].parent = transform.Find("NeedItems/Grid/Item"+(idx+1)).gameObject;
			needItems[idx].icon = transform.Find("NeedItems/Grid/Item"+(idx+1)+"/icon").gameObject.GetComponent<UISprite>();
			needItems[idx].frame = transform.Find("NeedItems/Grid/Item"+(idx+1)+"/frame").gameObject.GetComponent<UISprite>();
			needItems[idx].name = transform.Find("NeedItems/Grid/Item"+(idx+1)+"/name").gameObject.GetComponent<UILabel>();
		}

		spriteRelationIcon = transform.Find ("NeedItems/Relation/icon").gameObject.GetComponent<UISprite>();
		labelRelationName = transform.Find ("RelationInfo/name").gameObject.GetComponent<UILabel>();
		labelRelationProp = transform.Find ("RelationInfo/prop").gameObject.GetComponent<UILabel>();

		atlasArray = base.gameObject.GetComponent<DynamicAtlas>().atlases;
		// A mismatch is only logged; a later lookup past the end of the array throws.
		if( atlasArray.Length != (int)AtlasType.Num )
		{
			Main.LogError("no enough atlas");
		}
		UIEventListener.Get (transform.Find ("BtnConfirm").gameObject).onClick = (obj) => 
		{
			UIManager.Instance ().CloseWindow (this);
		};
	}

	void ResetAll()
	{
		ResetRelation ();
		ResetSelect ();
	}

	void ResetRelation()
	{
		// Hides every slot and property label and both group parents, so a hero with fewer
		// relations leaves no stale slots.
		for (int idx=0;idx<MaxRelationNum; ++idx)
		{	
			relationItems[idx].parent.SetActive(false);
			relationPropArray[idx].gameObject.SetActive(false);
		}

		goRelationPropParent.SetActive (false);
		goNeedItemParent.SetActive (false);
	}

	void ResetSelect()
	{
		for (int idx=0;idx<MaxRelationNum; ++idx)
		{
			relationItems[idx].sel.gameObject.SetActive(false);
		}

		for(int idx=0;idx< MaxObjectNum;++idx)
		{
			needItems[idx].parent.SetActive(false);
		}

		labelRelationName.text = string.Empty;
		labelRelationProp.text = string.Empty;
	}

	void DisplayRelation()
	{
		// Relations past the fourth are logged and dropped; a type other than Hero or Equip keeps
		// the slot's previous atlas.
		for (int idx=0; idx < listRelationData.Count; ++idx)
		{
			if( idx >= relationItems.Length )
			{
				Main.LogError("No enough item");
				break;
			}
			relationItems[idx].parent.SetActive(true);
			relationItems[idx].icon.spriteName = listRelationData[idx].icon;
			if( listRelationData[idx].type == ChanceType.Hero )
			{
				relationItems[idx].icon.atlas = atlasArray[(int)AtlasType.RelationHero];
			}else if( listRelationData[idx].type == ChanceType.Equip )
			{
				relationItems[idx].icon.atlas = atlasArray[(int)AtlasType.RelationEquipt];
			}
			Utils.SetButtonColor(relationItems[idx].icon.gameObject, listRelationData[idx].isActive);
			Utils.SetButtonColor(relationItems[idx].frame.gameObject, listRelationData[idx].isActive);
			
			relationItems[idx].available = listRelationData[idx].isActive;
			
			relationPropArray[idx].gameObject.SetActive(true);
			relationPropArray[idx].text = listRelationData[idx].prop;

			var color = listRelationData[idx].isActive ? colorProp : Color.gray;
			relationPropArray[idx].color = color;

		}
	}

	void DisplaySummary(bool bShow)
	{
		// With no relations the summary is shown with tip 13142 whatever bShow is; otherwise tip
		// 13143 is set and visibility follows bShow. Every call in this class passes false.
		if (listRelationData.Count == 0) {
			goRelationPropParent.SetActive (true);
			(relationPropTip as UILabel).text = Config.instance.GetTextById (13142);
		}else{
			(relationPropTip as UILabel).text = Config.instance.GetTextById (13143);
			goRelationPropParent.SetActive (bShow);
			for (int idx=0; idx < listRelationData.Count; ++idx)
			{
				if( idx >= relationItems.Length )
				{
					Main.LogError("No enough item");
					break;
				}
				
				relationPropArray[idx].gameObject.SetActive(true);
				relationPropArray[idx].text = listRelationData[idx].prop;
				
				var color = listRelationData[idx].isActive ? colorProp : Color.gray;
				relationPropArray[idx].color = color;
			}
		}
	}

	void OnSelectRelation(GameObject go)
	{
		string idxstr = go.name.Replace("Item", string.Empty);
		// The name "Item3" gives index 2; a name without a number after "Item" throws
		// FormatException.
		int idx = int.Parse(idxstr) - 1;
		if( idx >= MaxRelationNum )
		{
			Main.LogError("wrong selection num");
			return;
		}
		SelectRelation(idx);
	}

	void SelectRelation(int sel)
	{
		// Clicking the slot that is already selected does nothing; an empty list clears the
		// details and shows only the summary.
		if( sel != curSelRelation)
		{
			ResetSelect();
			if( listRelationData.Count == 0 )
			{
				DisplaySummary(false);
				return;
			}
			curSelRelation = sel;
			goNeedItemParent.SetActive(true);

			UpdateRelationDisplay();
			DisplaySummary(false);
		}
	}

	void UpdateRelationDisplay()
	{

		relationItems[curSelRelation].sel.gameObject.SetActive(true);
		labelRelationName.text = listRelationData[curSelRelation].name;
		labelRelationProp.text = listRelationData[curSelRelation].prop;
		labelRelationProp.color = listRelationData[curSelRelation].isActive ? colorProp : Color.gray;

		// Copies the slot's sprite and atlas, so DisplayRelation must have filled that slot first;
		// OnOpen ensures this by calling UpdateDisplay before SelectRelation.
		spriteRelationIcon.spriteName = relationItems[curSelRelation].icon.spriteName;
		spriteRelationIcon.atlas = relationItems[curSelRelation].icon.atlas;
		Utils.SetButtonColor (spriteRelationIcon.transform.parent.gameObject, relationItems[curSelRelation].available);
		
		UpdateNeedObject();
	}

	void UpdateNeedObject()
	{
		// Only the first five needed objects are shown; the rest are logged and dropped.
		for(int i=0; i<listRelationData[curSelRelation].listObjeData.Count; ++i)
		{
			HeroRelationData.NeedObjData data = listRelationData[curSelRelation].listObjeData[i];
			if(i >= needItems.Length)
			{
				Debug.LogError("wrong index");
				break;
			}

			needItems[i].parent.SetActive(true);

			if( listRelationData[curSelRelation].type == ChanceType.Hero )
			{
				needItems[i].icon.atlas = atlasArray[(int)AtlasType.Hero];
			}else if( listRelationData[curSelRelation].type == ChanceType.Equip )
			{
				needItems[i].icon.atlas = atlasArray[(int)AtlasType.Equipt];
			}
			needItems[i].icon.spriteName = data.goods.icon;

			needItems[i].frame.spriteName = BagGoods.GetIconOfQualityType(data.goods.qualityType);
			needItems[i].name.text = data.goods.name;
			
			// Needed objects that are not gained are grayed.
			Utils.SetButtonColor(needItems[i].parent,data.isGained);
			needItems[i].icon.gameObject.SetActive(false);
			needItems[i].icon.gameObject.SetActive(true);
		}
	}

	void UpdateDisplay()
	{
		// Fills the slots only; the detail area stays empty until SelectRelation runs.
		ResetAll();
		DisplayRelation();
	}

}
