/*
 * Builds a collect-guide window that lists, for one item ID, the sources read from the
 * CollectGuide config table. OnInit runs InitConfig once, which groups the table rows into
 * contentConfig. Setting CollectID, which OnOpen does from its first argument, sets the title by
 * item type and rebuilds the list through UpdateData; for heroes it uses UpdateHeroData instead,
 * which draws four quality variants. Each row is a Content value whose Init clones a template and
 * fills it according to its ContentType. GoBattle rows query dungeon data, colour their background
 * by level gap and send the player to that dungeon on click.
 */
using UnityEngine;
using System.Collections.Generic;


public class UICollect : UIWin
{
    /// <summary>
    /// Extra data passed into Content.Init. Its text is put in front of a TextOnly row's label;
    /// UpdateHeroData uses this for the coloured quality name.
    /// </summary>
    public struct CollectContent
    {
        public string text;
    }

    /// <summary>
    /// Kind of a guide row, read from the ContentType column. Max is not a real kind: it is the
    /// fallback when the column is missing or unreadable, and InitConfig drops such rows.
    /// </summary>
    public enum ContentType
    {
        TextOnly = 0,
        GoBattle = 1,
        DoTask = 2,

        Max = 3,
    }

    private UILabel     title;
    /// <summary>
    /// Hidden prototype row under the outer grid. Both list builders clone it, and both skip it
    /// when clearing old rows.
    /// </summary>
    private Transform   template;
    private Transform   contentRoot;
	private UIGrid 		uiGrid;
    /// <summary>
    /// Last ID set through CollectID. The setter compares against it, so setting the same ID again
    /// does not rebuild the list.
    /// </summary>
    private int         collectID;
    /// <summary>
    /// The outer key comes from the row's ID2 column and is looked up by collect ID. The inner key
    /// comes from the ID1 column and groups rows into one section. Each list keeps table order
    /// within its group, and InitConfig fills the whole map.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<Content>>> contentConfig = new Dictionary<int, Dictionary<int, List<Content>>>();

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitConfig();
    }

    void InitItem()
    {
        title = transform.FindChild("Title").GetComponent<UILabel>();

        contentRoot = transform.FindChild("Contents");
        template = contentRoot.FindChild("Grid/Content");
        // Hidden so that the prototype itself never shows among the cloned rows.
        template.gameObject.SetActive(false);

        //关闭按钮
        GameObject topClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(topClose).onClick = go => { UIManager.Instance().CloseWindow(this); };

        uiGrid = contentRoot.FindChild("Grid").GetComponent<UIGrid>();
    }

    /// <summary>
    /// Number of quality variants UpdateHeroData derives from a hero ID, and so the SetLabelColor
    /// indices it reaches (0 to 3).
    /// </summary>
    private int num = 4;

    void InitConfig()
    {
        Dictionary<int, Property> table = Config.instance.GetTable(Config.Table.CollectGuide);
        // Rows with a missing ID2, ID1 or ContentType, or with empty Content, are skipped, so
        // every stored Content has a usable type and a non-empty string.
        foreach(Property pro in table.Values)
        {
            int level = pro.GetProperty<int>(PID.ID2, -1);
            if (level == -1)
                continue;
            
            int collectType = pro.GetProperty<int>(PID.ID1, -1);
            if (collectType == -1)
                continue;

            ContentType contentType = pro.GetEnumProperty<ContentType>(PID.ContentType, ContentType.Max);
            if (contentType == ContentType.Max)
                continue;

            string content = pro.GetProperty<string>(PID.Content, string.Empty);
            if (content == string.Empty)
                continue;

            // Groups are created lazily. A second row with the same ID2 and ID1 is appended to the
            // existing list rather than replacing it.
            Dictionary<int, List<Content>> configList;
            if (!contentConfig.TryGetValue(level, out configList))
            {
                configList = new Dictionary<int, List<Content>>();
                contentConfig[level] = configList;
            }

            List<Content> contentList;
            if(!configList.TryGetValue(collectType, out contentList))
            {
                contentList = new List<Content>();
                configList[collectType] = contentList;
            }                

            contentList.Add(new Content() { type = contentType, content = content });
        }
        
        // After this loop the window reads only contentConfig, never the table again.
        Config.instance.ClearTable(Config.Table.CollectGuide);
    }


    public int CollectID
    {
        get { return collectID; }
        set
        {
            if (collectID != value)
            {
                collectID = value;

                // The title text depends on the goods type. Heroes and unsupported types return
                // early: heroes are drawn by UpdateHeroData instead, and unsupported types draw
                // nothing after logging. Every other listed type falls through to UpdateData.
                BagGoodsType type = BagGoods.GetTypeByID(collectID);
                switch (type)
                {
                        case BagGoodsType.Soul:
                        {
                            title.textID = 36918;
                            title.text = Config.instance.GetTextById(36918);
                            break;
                        }

                        case BagGoodsType.Equip:
						{
							title.textID = 36916;
							title.text = Config.instance.GetTextById(36916);
							break;
						}
					
						case BagGoodsType.Piece:
						{
							title.textID = 36916;
							title.text = Config.instance.GetTextById(36916);
							break;
						}
						
						case BagGoodsType.Hero:
						{
							title.textID = 36917;
							title.text = Config.instance.GetTextById(36917);
                            // UpdateData is not reached for heroes because of the return below.
                            UpdateHeroData(value);
							return;
						}
						
						case BagGoodsType.Prop:
						{
							title.textID = 38330;
							title.text = Config.instance.GetTextById(38330);
							break;
						}
                        case BagGoodsType.Data:
                        {
                            title.textID = 36917;
                            title.text = Config.instance.GetTextById(36917);
                            break;
                        }
                        case BagGoodsType.Rune:
                        {
                            title.textID = 36917;
                            title.text = Config.instance.GetTextById(36917);
                            break;
                        }
                        case BagGoodsType.Gem:
                        {
                            title.textID = 36917;
                            title.text = Config.instance.GetTextById(36917);
                            break;
                        }
                        case BagGoodsType.Unknown:
						{
							title.textID = 11062;
							title.text = Config.instance.GetTextById(11062);
							break;
						}
                        case BagGoodsType.SkillPiece:
                        {
                            title.text = Config.instance.GetTextById(37072);
                            break;
                        }
                        default:
						{
							Debug.LogError("don't support:" + type);
							title.textID = 11062;
							title.text = Config.instance.GetTextById(11062);
							return;
						}
                }

                UpdateData(value);
            }
        }
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        // Only args[0] is read, and the cast unboxes it, so the caller must pass a boxed int.
        if (args.Length < 1)
        {
            Main.LogError("open UICollect must have 2 params");
            return;
        }

        CollectID = (int)(args[0]);
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="collectID"></param>
    void UpdateData(int collectID)
    {
        #region 1.清除旧信息
		// Every previously built row except the prototype is destroyed immediately, so drawing
		// starts from an empty grid.
		Transform[] arr =  Utils.GetChildrenComponent<Transform>(uiGrid.transform);
		foreach(Transform child in arr)
		{
			if(child == template)
				continue;
			
			GameObject.DestroyImmediate(child.gameObject);
		}
        #endregion
	
		#region 2.找到需要绘制的节点
		Dictionary<int, List<Content>> configList;
		// The collect ID itself is the outer key. An unconfigured ID logs an error and leaves the
		// list empty.
		if (!contentConfig.TryGetValue(collectID, out configList))
		{
			Main.LogError("type:{0} is not configed!", collectID);
			return;
		}
		#endregion

		#region 3.开始绘制
		// Running y offset for section headers. It only decreases, so sections stack downward from
		// 0.
		float totalHeight = 0f;

		//第一行是类型
        foreach (var pair in configList)
        {
            Transform rootItem = null;

            foreach (var content in pair.Value)
            {
                if (content.type == ContentType.TextOnly)
                {
                    //绘制标题

                    rootItem = content.Init(uiGrid.transform, template, new CollectContent());
                    if (rootItem != null)
                        rootItem.name = string.Format("{0}{1}", pair.Key, (int)content.type);
                }
            }

            if (rootItem == null)
                continue;

            // The header's first child is an inner grid, and that grid's first child is the
            // prototype for the group's non-header entries.
            Transform transGrid = rootItem.GetChild(0);
            Debug.Log("transGridName" + transGrid.name);
		    // A count above one means the group has entries besides its header: they are cloned
		    // into the inner grid, then the inner prototype is destroyed and the grid
		    // repositioned. A header-only group loses its inner grid entirely.
		    if(pair.Value.Count > 1)
            {
                var template = transGrid.GetChild(0);
                foreach(var content in pair.Value)
                {
                    if (content.type == ContentType.TextOnly)
                        continue;

                    // Init returns null when filling fails, for example for a GoBattle row whose
                    // dungeon ID is unknown, so that entry is simply absent.
                    Transform transCollect = content.Init(transGrid, template, new CollectContent());
                    if (transCollect != null)
                        transCollect.name = string.Format("{0}{1}", pair.Key, (int)content.type);
                    Main.Log("create item:"+ transCollect);
                }
                
                GameObject.DestroyImmediate(template.gameObject);

                transGrid.GetComponent<UIGrid>().Reposition();
			}
            else
            {
                GameObject.DestroyImmediate(transGrid.gameObject);
            }            
            
			// The header is placed at the current offset, then the offset moves down by the
			// header's measured height, inner grid included. Example: headers 80 and 120 high go
			// at y 0 and -80, leaving the offset at -200.
			rootItem.localPosition = new Vector3(rootItem.localPosition.x,totalHeight, rootItem.localPosition.z);

            //控制整个物体的间隔 -
            var bounds = NGUIMath.CalculateRelativeWidgetBounds(rootItem);
			totalHeight -= bounds.size.y;


        }

        uiGrid.Reposition();


        #endregion
    }
    
    /// <summary>
    /// Derives each variant ID by replacing the sixth digit of the hero ID with 1 to 4; for
    /// example, 1234567 becomes 1234517, 1234527, 1234537 and 1234547. The ID needs at least six
    /// digits, otherwise string.Remove throws. Each variant's groups are then drawn as in
    /// UpdateData, with the header prefixed by the coloured quality name for that index.
    /// </summary>
    void UpdateHeroData(int collectID)
    {
        int[] collectIDNew = new int[num];
        for(int i = 0; i < collectIDNew.Length;i++)
        {
            string getID = collectID.ToString();
            getID = getID.Remove(5, 1);
            getID = getID.Insert(5, (i + 1).ToString());
            collectIDNew[i] = int.Parse(getID);

            Debug.Log("HeroId i : " + collectIDNew[i]);
        }

        #region 1.清除旧信息
        // Clearing happens once, before the loop, so rows from all four variants accumulate in the
        // same grid.
        Transform[] arr = Utils.GetChildrenComponent<Transform>(uiGrid.transform);
        foreach (Transform child in arr)
        {
            if (child == template)
                continue;

            GameObject.DestroyImmediate(child.gameObject);
        }

        for (int j = 0; j < collectIDNew.Length; j++ )
        { 
        #endregion

            #region 2.找到需要绘制的节点
            Dictionary<int, List<Content>> configList;
            // A missing variant stops the loop: variants already drawn stay and later ones are not
            // drawn. The error logs the original hero ID.
            if (!contentConfig.TryGetValue(collectIDNew[j], out configList))
            {
                Main.LogError("type:{0} is not configed!", collectID);
                return;
            }
        #endregion

            #region 3.开始绘制
            // The offset restarts at 0 for each variant, and uiGrid.Reposition at the end of each
            // pass lays the outer grid's children out again.
            float totalHeight = 0f;

            //第一行是类型
            foreach (var pair in configList)
            {
                Transform rootItem = null;

                foreach (var content in pair.Value)
                {
                    if (content.type == ContentType.TextOnly)
                    {
                        //绘制标题
                        CollectContent cCollectcontent = SetLabelColor(j);

                        rootItem = content.Init(uiGrid.transform, template, cCollectcontent);
                        if (rootItem != null)
                            rootItem.name = string.Format("{0}{1}", pair.Key, (int)content.type);
                    }
                }

                if (rootItem == null)
                    continue;

                Transform transGrid = rootItem.GetChild(0);
                
                // Sorting is turned off so that Reposition keeps the inner entries in creation
                // order instead of ordering them by name.
                transGrid.GetComponent<UIGrid>().sorted = false;
                if (pair.Value.Count > 1)
                {
                    Transform template = transGrid.GetChild(0);
                    foreach (var content in pair.Value)
                    {
                        if (content.type == ContentType.TextOnly)
                            continue;

                        // Entries below a header get no prefix text.
                        CollectContent cCollectcontent = new CollectContent();
                        cCollectcontent.text = string.Empty;

                        Transform transCollect = content.Init(transGrid, template, cCollectcontent);
                        if (transCollect != null)
                            transCollect.name = string.Format("{0}{1}", pair.Key, (int)content.type);
                        Main.Log("create item:" + transCollect);
                        
                    }

                    GameObject.DestroyImmediate(template.gameObject);

                    transGrid.GetComponent<UIGrid>().Reposition();
                }
                else
                {
                    GameObject.DestroyImmediate(transGrid.gameObject);
                }

                rootItem.localPosition = new Vector3(rootItem.localPosition.x, totalHeight, rootItem.localPosition.z);

                //控制整个物体的间隔 -
                var bounds = NGUIMath.CalculateRelativeWidgetBounds(rootItem);
                totalHeight -= bounds.size.y;
            }

            uiGrid.Reposition();

        }
        #endregion
    }
    /// <summary>
    /// 设置label颜色
    /// </summary>
    /// <param name="quality">quality of hero</param>
    /// <returns>content with colored quality text</returns>
    CollectContent SetLabelColor(int quality) 
    {    
        // Quality indices 0 to 3 give a config text prefixed with an NGUI colour tag in square
        // brackets. Any other index gives an empty prefix, so the header shows only its own text.
        switch(quality) 
        {
            case 0:
                CollectContent cCollcetContentWhite;
                cCollcetContentWhite.text = "[ffffff]" + Config.instance.GetTextById (13149);
                return cCollcetContentWhite;
           
            case 1:
                CollectContent cCollcetContentGreen;
                cCollcetContentGreen.text = "[49da23]" + Config.instance.GetTextById (13150);
                return cCollcetContentGreen;
            
            case 2:
                CollectContent cCollcetContentBlue;
                cCollcetContentBlue.text = "[3cc6f1]" + Config.instance.GetTextById (13151);
                return cCollcetContentBlue;
            case 3:
                CollectContent cCollcetContentPurple;
                cCollcetContentPurple.text = "[aa64ff]" + Config.instance.GetTextById (13152);
                return cCollcetContentPurple;
            default:
                CollectContent cCollcetContentDefault;
                cCollcetContentDefault.text = string.Empty;    
                return cCollcetContentDefault;
        }
    }
}


/// <summary>
/// One guide row: its type plus the raw Content string, which holds a text ID for TextOnly rows and
/// a dungeon ID for GoBattle rows. Because this is a struct, the click handler bound in Init is a
/// delegate over a boxed copy of these values as they were at that moment.
/// </summary>
struct Content
{
    public UICollect.ContentType type;
    public string content;
    public Transform Init(Transform parent, Transform template, UICollect.CollectContent content)
    {
		if(!parent || !template)
			return null;
        // The clone is activated because the prototype is kept hidden. It takes the prototype's
        // local position and unit scale under the new parent.
        var item = Object.Instantiate(template) as Transform;
        item.gameObject.SetActive(true);

        item.parent = parent;
        item.localPosition = template.localPosition;
        item.localScale = Vector3.one;

		// A failed fill destroys the clone at once and returns null, so callers must handle a null
		// result.
		if (!InitContent(item, content))
		{
			MonoBehaviour.DestroyImmediate(item.gameObject);
			return null;
		}
		
		Transform transBtn = item.FindChild("Btn");
		if(transBtn)
		{
			// Clicks go to OnButton, which acts only for GoBattle rows.
			UIEventListener.Get(transBtn.gameObject).onClick = OnButton;
		}
		
		return item;
    }

    bool InitContent(Transform trans,UICollect.CollectContent contents)
    {
        switch (type)
        {
            case UICollect.ContentType.TextOnly:
                {
                    var text = trans.FindChild("Text").GetComponent<UILabel>();
                    // Here content must be an integer text ID; int.Parse throws on anything else.
                    // The prefix from CollectContent goes first.
                    text.text = contents.text + Config.instance.GetTextById(int.Parse(content));
                    break;
                }
            case UICollect.ContentType.GoBattle:
                {
                    // GoBattle is the only type whose fill can fail.
                    return InitDunContent(trans);
                }
            case UICollect.ContentType.DoTask:
                {
                    break;
                }
            default:
                break;
        }

		return true;
    }

    bool InitDunContent(Transform trans)
    {
        int diWanID = 0 ;
		// A non-numeric dungeon ID leaves the cloned row unfilled but kept.
		if(!int.TryParse(content,out diWanID))
			return true;
			
        DunItem getDunData = null;
        if (!MonoSingleton<DunData>.instance.dictDunID2Data.TryGetValue(diWanID, out getDunData))
        {
            Main.LogError("dun:{0} is not exist!", diWanID);
            return false;
        }

		Transform goBtn = trans.FindChild("Btn");
		if(goBtn)
		{
			// The button state is set only after the world map data and then the zone map data
			// have been requested and their callbacks have run. Until then the button stays as
			// cloned. An unavailable dungeon gets a disabled button and replacement label text.
			MonoSingleton<DunData>.instance.RequestWorldMapData(() =>
			                                                    {
        	//打开副本界面
        	MonoSingleton<DunData>.instance.RequestZoneMapData(getDunData.zoneID, () =>
			{
				if (getDunData.isAvailable)
				{
					Utils.SetButtonEanble(goBtn.gameObject,true);
				}
				else
				{
					UILabel txtMessage = goBtn.GetComponentInChildren<UILabel>();
					if(txtMessage)
						txtMessage.text = Config.instance.GetTextById(36955);
					Utils.SetButtonEanble(goBtn.gameObject,false);
				}
			});
			});
		}
        

        var lblTitle = trans.FindChild("Text").GetComponent<UILabel>();
        int levelRequire = MonoSingleton<DunData>.instance.GetNeedLevel(getDunData);
        lblTitle.text = string.Format("Lv{0} {1}", levelRequire, MonoSingleton<DunData>.instance.GetDunWholeName(diWanID));

        var bg = trans.FindChild("Bg").GetComponent<UISprite>();
        // The background highlight depends on the gap between the required level and the player's
        // league level. Within 3 either way it turns green, or yellow for elite dungeons;
        // otherwise it keeps the prototype colour. Example: required 25 and player 23 give a gap
        // of 2, so green.
        var mod = System.Math.Abs(levelRequire - MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level);
        if (mod <= 3)
        {
            bg.color = Color.green;
            if (getDunData.dunType == DunType.EN_EACT_ELITE_COPY)
                bg.color = Color.yellow;
        }

        return true;
    }

	void OnButton(GameObject go)
	{
        switch (type)
		{
        case UICollect.ContentType.GoBattle:
			{
				//打开副本选择地图		
				int battleID = 0;
		        if (int.TryParse(content,out battleID))
                {
                    Debug.Log("go to dun:" + battleID);

                    // This window and all others close first, then world map data is requested.
                    // The map scene moves to the dungeon only once the switch to the earth view
                    // completes.
                    UIManager.Instance().CloseWindow(WinID.UICollect);
                    UIManager.Instance().CloseAll();
                    MonoSingleton<DunData>.instance.RequestWorldMapData(() => 
                                                        {
                            //显示地球            
						ModelView.SwitchToEarth((b) =>
                        	{		            
                        		MapScene.CurrentScene.GoTo(battleID);
                        	});
                    });
				}
                break;
			}
		}
	}
}
