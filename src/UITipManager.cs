/*
 * Turns server tip messages and prompt-table ids into on-screen feedback, either a short floating
 * text or a dialog with buttons. Show reads a TipsData command, fills format parameters from
 * config tables, then sends Elemental prompts to the broadcast bar and all others to ShowTip.
 * ShowTip and ShowCustomizeDialog first call ConfigData, which sets the shared contentType and
 * contentStr fields that they then read; type 3 or lower goes to a pooled UITipText, anything
 * higher to a pooled UITipDialog. GetTextTip and GetDialog build their pools lazily under this
 * object's transform and hand out the first inactive entry. Static previousTipId and dialogCount,
 * plus previousTime, suppress repeats of the same tip.
 */
using UnityEngine;
using System.Collections.Generic;
using MyCompany.Player;
using System.Linq;
using retcode;
using Sellelio.Unity.Net.Client;

/// <summary>
/// Scene singleton: Awake stores the latest awakened instance, so Instance() returns null until an
/// object with this component has awoken.
/// </summary>
public class UITipManager : MonoBehaviour
{
    // 每种提示框最大数量
    private const int MaxDialogCount = 10;
    // 每种提示文本最大数量
    private const int MaxTextCount = 6;
    /// <summary>
    /// Cached prompt table, filled on the first PromptConfig read.
    /// </summary>
    private static Dictionary<int, Property> promptConfig;
    /// <summary>
    /// Reset to 0 only when the dialog pool is rebuilt; while it is nonzero, a repeat of
    /// previousTipId is dropped by ShowTip and ShowCustomizeDialog.
    /// </summary>
    public static int dialogCount = 0;
    /// <summary>
    /// Written by ConfigData for every id it is asked about, even ids missing from the prompt
    /// table.
    /// </summary>
    public static int previousTipId = 0;
    /// <summary>
    /// Realtime stamp of the last ShowTip call that passed both repeat checks, used for the
    /// one-second repeat window.
    /// </summary>
    float previousTime = 0;

    /// <summary>
    /// Set by ConfigData and read right after by its caller; 3 or lower means floating text,
    /// anything higher means a dialog.
    /// </summary>
    private int contentType = 0;
    private string contentStr = string.Empty;

    /// <summary>
    /// Pool of dialog instances; GetDialog rebuilds it whenever it does not hold exactly
    /// MaxDialogCount entries.
    /// </summary>
    private readonly List<GameObject> dialogList = new List<GameObject>();

    /// <summary>
    /// Pool of floating-text instances, rebuilt by GetTextTip unless it holds exactly MaxTextCount
    /// entries.
    /// </summary>
    private List<GameObject> textList = new List<GameObject>();

    private static UITipManager instance = null;
    public static UITipManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// If GetTable returns null the lookup is retried on every read, and ConfigData then treats
    /// every id as unconfigured.
    /// </summary>
    public static Dictionary<int, Property> PromptConfig
    {
        get
        {
            if (promptConfig == null)
            {
                promptConfig = Config.instance.GetTable(Config.Table.Prompt);
            }
            return promptConfig;
        }
    }
    // 参数类型
    private enum ParamterType
    {
        /// <summary>
        /// ParamInt.type from the server is compared against these as ints, so the order fixes the
        /// mapping: Ignore is 0 and TranslateToZoneDunName is 6.
        /// </summary>
        Ignore,                 // 忽略类型
        TranslateToItem,        // 转换为装备
        TranslateToLanaguage,   // 转换到多语言
        TranslateToNorHeroQualityColor,   // 转换到普通的英雄品质颜色
        TranslateToHeroQualityColor,   // 转换到英雄品质颜色
		TranslateToSkillName,	//转换为技能名称
        TranslateToZoneDunName,  //转换为区域副本名称
    }

    /// <summary>
    /// Handles a server tip command; every exception inside is caught and logged, so a malformed
    /// message drops only that tip.
    /// </summary>
    public void Show(ProtobufCommand comm)
    {
        try
        {
            // A command whose object is not TipsData throws here and ends in the catch below.
            TipsData data = (TipsData)(comm.Object);
            if (data == null)
            {
                return;
            }
            //设置飘字播放出来之后的回调
            if (UIMain.TeleMsgEndCallback == null)
            {
                // Installs the broadcast playback callback only when none is set, so an existing
                // callback is kept.
                UIMain.TeleMsgEndCallback = UITipBroadcast.Instance().PlayTele;
            }
           
            string strContent = string.Empty;
            int type = 0;
            string seq = string.Empty;
            // Default broadcast weight, also used whenever the configured weight is 0.
            int weight = 9;

			switch ((RetCodeType)data.tips_id) {
			case RetCodeType.RET_SC_MAIN_PRARM_TIPS:
				//这里是关于将参数表的处理
				TipsParamReturn tipsReturn = data.tips_param;

				// When the prompt index equals this value, tip 37108 is shown as well, before the
				// main prompt is handled.
				int plus_level_pack = 35112;
				if (tipsReturn.index == plus_level_pack )
				{
                    ShowTip(37108);
				}
                
				// Positions from the server are 1-based (pos - 1 below); with 2 ints and 1 string
				// the array has length 4 and accepts pos 1 to 4, while pos 0 or 5 throws and the
				// tip is dropped. Slots that are never filled stay null and format as empty text.
				int totalParamSize = tipsReturn.param_int_arr.Count + tipsReturn.param_string_arr.Count;
				string[] strParam = new string[totalParamSize + 1];

				for (int index = 0; index < tipsReturn.param_int_arr.Count; index++) {
					ParamInt pi = tipsReturn.param_int_arr[index];

					if (pi == null)
						continue;

					// Language type: the int is a text id and is replaced by that localized text.
					if (pi.type == (int)ParamterType.TranslateToLanaguage) {
						strParam [pi.pos - 1] = Config.instance.GetTextById (pi.param);
					} else if (pi.type == (int)ParamterType.TranslateToItem) {
						//去物品配置表中
						BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods> (pi.param);
						if (goods == null) {
							Main.LogError ("goods is null in goods config (goodid = " + pi.param + ")");
						} else {
							strParam [pi.pos - 1] = goods.name;
						}

					} else if (pi.type == (int)ParamterType.TranslateToHeroQualityColor) {

                        // Hero quality type: the quality row's DesID column is read, then looked
                        // up as a text id.
                        int nameAssetID = Config.instance.GetColumn<int>(Config.Table.HeroQuality, pi.param, PID.DesID);
                        if (nameAssetID == 0)
                        {
                            Main.LogError("Missing DesID in HeroQuality");
                            strParam[pi.pos - 1] = string.Empty;
                        }
                        strParam[pi.pos - 1] = Config.instance.GetTextById(nameAssetID);
					} else if (pi.type == (int)ParamterType.TranslateToNorHeroQualityColor) {

						// Server values 1 to 7 map to text ids 38319 to 38325; for example param 3
						// gives index 2 and id 38321, while 0 or 8 fall back to index 0 and id
						// 38319.
						int colorIndex = pi.param - 1;

						if( colorIndex < 0 || colorIndex >= 7 ) {  colorIndex = 0; } // 防止服务器的枚举发生变化，或传过来的值是0

						strParam [pi.pos - 1] = Config.instance.GetTextById ( 38319 + colorIndex );
					}
					else if (pi.type == (int)ParamterType.TranslateToSkillName)
					{
						// Skill type: the skill's Name column holds a text id; a value of 0 or
						// below puts "**" in the slot instead.
						int assetID = Config.instance.GetColumn<int>(Config.Table.Skill, pi.param, PID.Name);
						if (assetID > 0)
						{
							strParam[pi.pos - 1] = Config.instance.GetTextById(assetID);
						}
						else
						{
							strParam[pi.pos - 1] = "**";
						}
					}
                    else if (pi.type == (int)ParamterType.TranslateToZoneDunName)
                    {
                        // Area scene type: the Name column is read as a text id, with no fallback
                        // for a missing row.
                        int name = Config.instance.GetColumn<int>(Config.Table.AreaScene,pi.param, PID.Name);
                        string zoneDunName = Config.instance.GetTextById(name);
                        strParam[pi.pos - 1] = zoneDunName;
                    }
                    else {
						// Ignore and any unknown type insert the raw integer as text.
						strParam [pi.pos - 1] = pi.param.ToString ();	
					}
				}
				
				// String parameters are copied as they are; because they run after the ints, a
				// string at the same position replaces the int value.
				for (int index = 0; index < tipsReturn.param_string_arr.Count; index++) {
					ParamString ps = tipsReturn.param_string_arr[index];
					
					if (tipsReturn == null)
						continue;

					strParam [ps.pos - 1] = ps.param;
				}

				// The prompt row's Type decides between the broadcast bar and ShowTip.
				type = Config.Instance.GetColumn<int>(Config.Table.Prompt, tipsReturn.index, PID.Type);
				if (type == (int)PromptType.Elemental)          // 1
				{
					strContent = Config.Instance.GetColumn<string>(Config.Table.Prompt, tipsReturn.index, PID.Text, string.Empty);
					if (string.IsNullOrEmpty(strContent))
					{
						Main.LogError("Can't find the id from prompt");
						return;
					}
					// Placeholder {0} takes pos 1, {1} takes pos 2, and so on; a format error is
					// thrown to the outer catch.
					strContent = string.Format(strContent, strParam);
					seq = Config.Instance.GetColumn<string>(Config.Table.Prompt, tipsReturn.index, PID.Seq, string.Empty);
					weight = Config.Instance.GetColumn<int>(Config.Table.Prompt, data.tips_id, PID.Weight);
					// A configured weight of 0 means the default weight 9 is used.
					if (weight == 0)
					{
						UITipBroadcast.Instance().Show(strContent, seq, 9);
					}
					else
					{
						UITipBroadcast.Instance().Show(strContent, seq, weight);
					}
				}
				else
				{
					// Other types go to ShowTip with a 3 second duration, and the prompt text is
					// formatted again there with the same parameters.
					ShowTip(tipsReturn.index, null, null, null, null, 3f, strParam);
				}
				break;
			// Any other id is itself the prompt row, with no parameters and an empty seq.
			default:
				strContent = Config.Instance.GetColumn<string>(Config.Table.Prompt, data.tips_id, PID.Text);
				type = Config.Instance.GetColumn<int>(Config.Table.Prompt, data.tips_id, PID.Type);
                weight = Config.Instance.GetColumn<int>(Config.Table.Prompt, data.tips_id, PID.Weight);

				if (type == (int)PromptType.Elemental)
				{
                    if (weight == 0)
                    {
                        UITipBroadcast.Instance().Show(strContent, seq, 9);
                    }
                    else
                    {
                        UITipBroadcast.Instance().Show(strContent, seq, weight);
                    }
				}
				else
				{
					ShowTip(data.tips_id, null, null, null, null);
				}
				break;
			}
          
        }
        catch(System.Exception e)
        {
            // The tip is dropped after logging, so nothing partial is shown.
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Shows a configured prompt by id; the first two checks drop repeats before any config lookup
    /// or UI work.
    /// </summary>
    public void ShowTip(int tipID, UITipDialog.ButtonDelegate eventHandler = null, string letfStr = null, string rightStr = null, string midStr = null, float textDuration = 3f, params object[] args)
    {
        //记录第一次进来的tipID
        if (tipID == previousTipId && dialogCount != 0)
        {
            // The same id as the last one looked up is dropped while dialogCount is nonzero; this
            // class only ever sets dialogCount to 0.
            return;
        } 

        // Same id within one second of the last accepted call is dropped: id 5 shown at t=10.0 is
        // ignored at t=10.6 and shown again at t=11.2. A different id passes and restarts the
        // window.
        if (Time.realtimeSinceStartup - previousTime < 1.0f && tipID == previousTipId)
        {
            return;
        }
        previousTime = Time.realtimeSinceStartup;
          


        // Must run before the branch below, since it fills contentType and contentStr.
        ConfigData(tipID, args);
      if (contentType <= 3)
      {
          // Both calls return the same first inactive entry because nothing is activated between
          // them; an empty contentStr, as for a missing id, shows nothing.
          if (GetTextTip() != null && !string.IsNullOrEmpty(contentStr))
          {
              GetTextTip().ShowText(contentStr, textDuration);
          }
      }
    //增加弹出类型的提示框
      else 
      { 
		  // Dialog types; with every pooled dialog active GetDialog returns null and the tip is
		  // skipped.
		  if(GetDialog() != null && !string.IsNullOrEmpty(contentStr))
		  {
              GetDialog().ShowDialog(contentStr, contentType,letfStr,rightStr,midStr,eventHandler,args);
		  }
      }
    }

    /// <summary>
    /// Dialog-only variant with separate callbacks per button; it has no one-second window, and
    /// prompts of type 3 or lower are ignored.
    /// </summary>
    public void ShowCustomizeDialog(int tipID, string letfStr = null, string rightStr = null, string midStr = null,VoidCallback BtnLeftCb=null,VoidCallback BtnRightCb=null,VoidCallback BtnMiddleCb=null,VoidCallback BtnCloseCb=null, params object[] args)
    {
        if (tipID == previousTipId && dialogCount != 0)
        {
            return;
        }
        ConfigData(tipID, args);
        if (contentType > 3)
        {
            if (GetDialog() != null && !string.IsNullOrEmpty(contentStr))
            {
                GetDialog().ShowDialog(contentStr, contentType, letfStr, rightStr, midStr, BtnLeftCb, BtnRightCb, BtnMiddleCb, BtnCloseCb, args);
            }
        }
    }
    /// <summary>
    /// Resolves an id into contentType and contentStr and records it as previousTipId.
    /// </summary>
    void ConfigData(int tipID, params object[] args)
    {
        previousTipId = tipID;
        // Starting values for a missing id: the dialog type with empty text, so callers show
        // nothing.
        contentType = 4;
        contentStr = string.Empty;
        Property promptConfig;
        if (PromptConfig != null && PromptConfig.TryGetValue(tipID, out promptConfig))
        {
            contentType = promptConfig.GetProperty<int>(PID.Type);
            contentStr = promptConfig.GetProperty<string>(PID.Text, string.Empty);
        }
        else
        {
            Debug.LogError(string.Format("Tip:{0} is not configed!", tipID));
            return;
        }
        //替换掉提示内容中的"{index}"字符串
        if (args != null && args.Length > 0)
        {
            try
            {
                // On a format error the error is logged and the unformatted text is kept.
                contentStr = string.Format(contentStr, args);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            } 
        }
    }

    /// <summary>
    /// 弹出框的接口.
    /// </summary>
    /// <param name="tipID">Tip I.</param>
    /// <param name="eventHandler">Event handler.</param>
    public void ShowDefinedTip(int tipID, UITipDialog.ButtonDelegate eventHandler, params object[] args)
    {
        // Passes on the caller's arguments as format parameters with the default 3 second
        // duration.
        ShowTip(tipID, eventHandler,null,null,null,3f,args);
    }

    /// <summary>
    /// 显示消息框，不带事件
    /// </summary>
    public void ShowDefinedTip(int tipID, float time = 3.0f)
    {
        // Same path with no button handler and no parameters, only a custom duration.
        ShowTip(tipID, null,null,null,null, time);
    }

    /// <summary>
    /// Frees the dialog pool only; the next GetDialog call finds 0 entries and builds a fresh set.
    /// </summary>
    public void UnInit()
    {
        foreach (GameObject go in dialogList)
        {
            if (go == null)
            {
                continue;
            }
            Destroy(go);
        }
        dialogList.Clear();
    }
    
    UITipDialog GetDialog()
    {
        // Any count other than MaxDialogCount, such as 0 after UnInit or a pool left half-built,
        // triggers a full rebuild.
        if (dialogList.Count != MaxDialogCount)
        {
            for (int index = 0; index < dialogList.Count; index++)
            {
                Destroy(dialogList[index]);
            }
            dialogList.Clear();

            dialogCount = 0;

            for (int i = 0; i < MaxDialogCount; i++)
            {
                GameObject obj = getDialogUI(WinID.UITipDialog, i);
				UITipDialog tipDialog = obj.GetComponent<UITipDialog>();
				if(tipDialog != null) {
					tipDialog.OnInit();
                    dialogList.Add(obj);
				} else {
					Main.LogError("Create UITipDialog false");
					// The pool is left half-built here, so the next call tears it down and starts
					// again.
					return null;
				}
            }
        }
        // Returns the first hidden dialog; when all ten are visible there is no free one and null
        // is returned.
        for (int index = 0; index < dialogList.Count; index++)
        {
            if (!dialogList[index].activeSelf)
            {
                UITipDialog tipDialog = dialogList[index].GetComponent<UITipDialog>();
                if (tipDialog != null)
                {
                    return tipDialog;
                }
                else
                {
                    Main.LogError("Create UITipDialog false");
                    return null;
                }
            }
        }

        return null;
    }

    UITipText GetTextTip()
    {
        // Same rebuild rule as the dialogs, for MaxTextCount floating texts.
        if (textList.Count != MaxTextCount)
        {
            for (int index = 0; index < textList.Count; index++)
            {
                Destroy(textList[index]);
            }
            textList.Clear();

            for (int i = 0; i < MaxTextCount; i++)
            {
                GameObject obj = getTextUI(WinID.UITipText);
                UITipText txtTip = obj.GetComponent<UITipText>();
                txtTip.OnInit();
                textList.Add(obj);
            }
        }

        // A text tip stays active until its own hide timer fires, so up to six can be visible at
        // once.
        for (int index = 0; index < textList.Count; index++)
        {
            if (!textList[index].activeSelf)
            {
                UITipText txtTip = textList[index].GetComponent<UITipText>();
                if (txtTip != null)
                {
                    return txtTip;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Creates dialog number i hidden, with the index appended to its name.
    /// </summary>
    private GameObject getDialogUI(WinID ID, int i)
    {
        Object obj = Resources.Load(string.Format("UI/{0}", ID));
        if (obj == null)
        {
            Main.LogError("UI/{0} is not exist!", ID);
            return null;
        }

        GameObject go = (GameObject)GameObject.Instantiate(obj);
        go.name = obj.name + i.ToString();

        float posY = 50 + 20 * i;
        // Each dialog sits lower and further back than the one before: i = 3 gives y = -60 and z =
        // -2150.
        float posY1 = 0 - 20 * i;
        float posZ = -2000 - 50 * i;

        Transform trans = go.transform;
        trans.parent = transform;
        trans.localScale = Vector3.one;
        trans.localPosition = new Vector3(0, posY1, posZ);
        // The anchor read is on this manager's object, which is the parent just set.
        UIAnchor ua = (trans.parent.GetComponent<UIAnchor>());
        if (ua)
        {
            ua.runOnlyOnce = true;   // 动态UGUI控制，避免和其发生冲突
            ua.uiCamera = UICamera.currentCamera;
        }
        go.SetActive(false);

        return go;
    }

    
    /// <summary>
    /// Every text tip gets the same name and starts at the local origin, hidden.
    /// </summary>
    private GameObject getTextUI(WinID ID)
    {
        Object obj = Resources.Load(string.Format("UI/{0}", ID));
        if (obj == null)
        {
            Main.LogError(string.Format("UI/{0} is not exist!", ID));
            return null;
        }

        GameObject go = (GameObject)GameObject.Instantiate(obj);
        go.name = obj.name;
        Transform trans = go.transform;
        trans.parent = transform;
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;
        
        UIAnchor ua = this.GetComponent<UIAnchor>();
        if (ua)
        {
            ua.runOnlyOnce = true;   // 动态UGUI控制，避免和其发生冲突
            ua.uiCamera = UICamera.currentCamera;
        }
        go.SetActive(false);

        return go;
    }
    
    /// <summary>
    /// 显示小提示.支持超链接.
    /// </summary>
    /// <param name="content">Content.</param>
    /// <param name="time">Time.</param>
    public void ShowText(string content, float time = 3f)
    {
        if (GetTextTip() != null)
        {
            GetTextTip().ShowText(content, time);
        }
    }

    // 显示提示框
    public void ShowTip(string content, UITipDialog.ButtonDelegate eventHandler = null,string letfStr = null,string rightStr = null,string midStr = null,float textDuration = 3f, params object[] args)
    {
		if(GetDialog() != null)
		{ 
			GetDialog().ShowDialog(content,4,letfStr, rightStr,midStr,eventHandler,args);
		}
	}
}
