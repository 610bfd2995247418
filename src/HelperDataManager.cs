/*
 * Singleton holding player data sent by the server: the opened hero templates, the music and sound
 * switches, and a zone-grouped view of the Collect config table. Init registers three network
 * handlers and loads both switches from PlayerPrefs. Later changes go through the MusicOn and
 * SoundOn setters, which save locally, send the values to the server and apply them. It also sends
 * CDK exchange requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sellelio.Unity.Net.Client;
using cmd;
using HeroEraProto;

public class HelperDataManager : MonoSingleton<HelperDataManager>
{
	private Dictionary<int, Property> collectConfig;

	public List<int> openHeroList = new List<int>();
	
	private bool musicOn = true;
	private bool soundOn = true;
	
	protected override void Init()
	{
		// Each handler is keyed by main command CMD_HERO_ERA plus a sub-command: full hero list, a
		// single new hero, and settings.
		CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.CMD_HERO_ERA, (ushort)HeroEraProto.CmdType.CT_SEND_ALL_TEMPLATE_SC, new MsgHandle(InitOpenHeroMapData));
		CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.CMD_HERO_ERA, (ushort)HeroEraProto.CmdType.CT_SEND_ONE_TEMPLATE_SC, new MsgHandle(InitOpenOneHeroData));
		CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.CMD_HERO_ERA, (ushort)HeroEraProto.CmdType.CT_UPDATE, new MsgHandle(LoadSoundSet));

        InitLocalSettings();
	}
	
	private void InitOpenHeroMapData(ProtobufCommand comm)
	{
		// A full sync replaces the old list, and sorting leaves it in ascending order.
		if (openHeroList != null)
			openHeroList.Clear();
		HeroEraProto.SendAllHeroTempStoC protoResult = (HeroEraProto.SendAllHeroTempStoC)comm.Object;
		for (int i = 0; i < protoResult.hero_temp.Count; i++)
			openHeroList.Add(protoResult.hero_temp[i]);
        openHeroList.Sort();
	}
	
	private void InitOpenOneHeroData(ProtobufCommand comm)
	{
		HeroEraProto.SendOneHeroTempStoC protoResult = (HeroEraProto.SendOneHeroTempStoC)comm.Object;
		// Duplicates are ignored. A new hero is appended without sorting, so only a full sync
		// leaves the list sorted.
		if (!openHeroList.Contains(protoResult.hero_temp))
		{
			//动态改变英雄状态
			openHeroList.Add(protoResult.hero_temp);
            bool isNotOpenHeroSummon = (!(UIManager.Instance().IsOpen(WinID.UIHeroSummon)));
            bool isNotBattling = (Main.instance.CurStage != StageType.Battle);
			// The new-hero effect plays only outside battle and while the hero summon window is
			// closed.
			if (isNotOpenHeroSummon && isNotBattling)
			{
				int id = BagGoods.GetID(BagGoodsType.Hero, protoResult.hero_temp, protoResult.hero_pinzi);
				Utils.Instance.PlayNewHeroEffect(id);
			}
		}
	}

	void SaveSoundSet()
    {
		HeroEraProto.UpdateInstallCtoS proto = new HeroEraProto.UpdateInstallCtoS();
		// game_music carries the sound switch and beijing_music the music switch, each 1 for on
		// and 0 for off.
		proto.game_music = soundOn ? 1 : 0;
		proto.beijing_music = musicOn ? 1 : 0;

        SaveLocalSettings(proto.beijing_music, proto.game_music);
        CNetworkManager.Instance().SendMessage(proto, (ushort)CmdMainType.CMD_HERO_ERA, (ushort)HeroEraProto.CmdType.CT_UPDATE);
    }

    #region 本地设置

    /// <summary>
    /// 保存设置到本地
    /// </summary>
    /// <param name="bgm">背景音乐设置</param>
    /// <param name="sound">音效设置</param>
    void SaveLocalSettings(int bgm, int sound)
    {
        PlayerPrefs.SetInt("Music", bgm);
        PlayerPrefs.SetInt("Sound", sound);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 接收服务端返回的设置
    /// </summary>
	void LoadSoundSet(ProtobufCommand comm)
	{
		HeroEraProto.UpdateInstallStoC proto = (HeroEraProto.UpdateInstallStoC)comm.Object;
		// Assigning through the properties means a server value that differs from the current one
		// is saved and sent back again.
		MusicOn = (proto.beijing_music == 1);
		SoundOn = (proto.game_music == 1);
	}

    /// <summary>
    /// 加载本地设置
    /// </summary>
    void InitLocalSettings()
    {
        // Missing keys default to 1, so a fresh install starts with both switches on. The backing
        // fields are set directly, so startup neither sends nor applies anything.
        var music = PlayerPrefs.GetInt("Music", 1);
        var sound = PlayerPrefs.GetInt("Sound", 1);

        musicOn = music == 1;
        soundOn = sound == 1;
    }

    #endregion

	//音乐开关
    public bool MusicOn
	{
        get { return musicOn; }
		set{
		    // Only a real change saves, sends and refreshes the scene; setting the same value does
		    // nothing.
		    if (musicOn != value)
		    {
		        musicOn = value;
                SaveSoundSet();
                SceneManager.CurrentScene.UpdateSettings();
            }
		}
	}

	//音效开关
	public bool SoundOn
    {
        get { return soundOn; }
		set{
		    if (soundOn != value)
		    {
		        soundOn = value;
		        SaveSoundSet();
				OnUpdateSound();
			}
		}
	}

	/// <summary>
	/// 更新音效
	/// </summary>
	private void OnUpdateSound()
    {
        // Mutes or unmutes the controlled camera's audio, Main's audio and, when present, the UI
        // camera's audio together.
        Main.instance.CameraCtrl.ControledCamera.audio.mute = !SoundOn;
		Main.audio.mute = !SoundOn;

        if (UICamera.mainCamera.audio)
        {
            UICamera.mainCamera.audio.mute = !SoundOn;
        }
	}

	public void RequestExchangeCDK(string cdkId)
	{
		HeroEraProto.ChangeCDKCtoS proto = new HeroEraProto.ChangeCDKCtoS();
		proto.cdk = cdkId;
		
		CNetworkManager.Instance().SendMessage(proto, (ushort)CmdMainType.CMD_HERO_ERA, (ushort)HeroEraProto.CmdType.CT_CHANGE_CDK);
	}
	
	public Dictionary<int, Property> CollectConfig
	{
		get {
			// The table is fetched on first read and cached; InitDicHeroMap also refreshes this
			// cache.
			if(collectConfig == null)
				collectConfig = Config.Instance.GetTable(Config.Table.Collect);
			return collectConfig;
		}
	}
	
	private Dictionary<int, List<int[]>> dicHeroMap = new Dictionary<int, List<int[]>>();
	public Dictionary<int, List<int[]>> DicHeroMap{get{return dicHeroMap;}}
	
	/// <summary>
	/// Groups Collect rows by ZoneID (-1 when absent) into {ID, Hero, Name} arrays. Rows are
	/// appended to existing groups, so a second call adds every row again.
	/// </summary>
	public void InitDicHeroMap()
	{
		collectConfig = Config.Instance.GetTable(Config.Table.Collect);
		foreach (Property curProperty in collectConfig.Values)
		{
			int curID = curProperty.GetProperty<int>(PID.ZoneID, -1);
            int[] linkHeroInfo = new int[3];
			linkHeroInfo[0] = curProperty.GetProperty<int>(PID.ID, 0);
			linkHeroInfo[1] = curProperty.GetProperty<int>(PID.Hero, 0);
			linkHeroInfo[2] = curProperty.GetProperty<int>(PID.Name, 0);
			List<int[]> linkHeroList;
			//如果存在对应ZoneID的武将组
			if (dicHeroMap.TryGetValue(curID, out linkHeroList))
			{
				linkHeroList.Add(linkHeroInfo);
			}//没找到此ID的武将组是增加此组
			else
			{
				linkHeroList = new List<int[]>();
				linkHeroList.Add(linkHeroInfo);
				dicHeroMap[curID] = linkHeroList;
			}
		}
	}
}
