/*
 * Plays back recorded battles ("videos") that are stored as XML under Resources/WarData, and also
 * holds buff effect tracking and buff data holders. LoadFromFile parses a file into four WaveData
 * slots, one per path node, and SaveToFile writes the same layout back out. Playback starts in
 * PreviewAll or PreviewBattle, which enter the video scene and jump to node 0. When Battle raises
 * onVideoStart, DoPreviewOneWave waits, then PreviewOneWave converts the wave's actions into
 * WarData for ActionPlayer. PreviewNext walks to the next node and repeats until a wave is out of
 * range or has no actions. The shared curWave index ties these steps together and is also read by
 * GetWarRoundData and GetCharacterData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Sim_System.Xml;
using HeroEraProto;

/// <summary>
/// Singleton that owns the four loaded waves and drives their playback. PreviewAll's finish handler
/// and Quit's skip callback both destroy its GameObject, which ends any coroutines it started.
/// </summary>
public class BattleVideo : MonoSingleton<BattleVideo>
{
    /// <summary>
    /// Base settings read from Battle/Base. Int32.TryParse writes 0 on failure, so after a load the
    /// playSpeed default of 1 survives only if the file holds a valid number.
    /// </summary>
    public class BaseData
    {
        public int sceneID;
        public int playSpeed = 1;
    };

    /// <summary>
    /// One character placement in a wave. isShow decides whether CreateOneWaveCharacter spawns it
    /// when the wave starts or only preloads its resources.
    /// </summary>
    public class CharData
    {
        public int teamIndex;
        public int templateID;
        public int hp;
        public int quality;
        public int gridIndex;
        public bool isShow;
    }

    /// <summary>
    /// One effect of an action on a target. PreviewOneWave copies id, round, type into
    /// skill_effect_type, curVal into cur_hp, and value into EffectData.
    /// </summary>
    public class WarEffect
    {
        public int id = 1;
        public int round;
        public int type = 1;
        public int curVal;
        public int value;
    }

    /// <summary>
    /// One target of an action, given by camp and grid. effectNum records how many Effect nodes
    /// were read; SaveToFile writes the list itself, not this count.
    /// </summary>
    public class WarDetail
    {
        public int camp = 1;
        public int grid;
        public int effectNum;
        public List<WarEffect> listWarEffect = new List<WarEffect>();
    }

    /// <summary>
    /// One recorded action. camp, skill, from and to become camp_id, skill_id, old_grid_id and
    /// new_grid_id in PreviewOneWave. characterMask and specialAction are not copied into WarData
    /// and are read through GetWarRoundData.
    /// </summary>
    public class WarRoundData
    {
        public int camp = 1;
        public int skill;
        public int from;
        public int to;
        public int characterMask;
        public SpecialAction specialAction;
        public int detailNum;
        public List<WarDetail> listWarDetail = new List<WarDetail>();
    }

    /// <summary>
    /// Everything recorded for one path node: the starting heroes, the starting enemies and the
    /// ordered actions.
    /// </summary>
    public class WaveData
    {
        public List<CharData> listHeroData = new List<CharData>();
        public List<CharData> listEnemyData = new List<CharData>();
        public List<WarRoundData> listWarData = new List<WarRoundData>();
    }

    /// <summary>
    /// Saved in the XML as its integer value. LoadFromFile casts the parsed integer without a range
    /// check, so an unknown number becomes an unnamed enum value.
    /// </summary>
    public enum SpecialAction
    {
        None,
        Round,
        SetBeauty,
        UpdateBeauty,
        WaitForMove,
        WaitForGoddess,
        Plot,
        CharacterChange,
    }

    /// <summary>
    /// Number of waves. A file must contain exactly this many Wave elements, and every per-wave
    /// array is sized by it.
    /// </summary>
    public const int MaxPathNodeNum = 4;
    public const int MaxStoryNum = 1;
    public const string SequenceWaitForAtk = "SeqWaitForGodAtk";
    public const string SequenceWaitForMove = "SeqWaitForMove";

    /// <summary>
    /// Invoked by PreviewNext once no further wave can be played. PreviewAll replaces whatever was
    /// assigned here.
    /// </summary>
    public System.Action actionFinishBattle;
    /// <summary>
    /// Invoked inside the VideoEnter callback, before curWave is reset and GotoNode(0) spawns the
    /// first wave.
    /// </summary>
    public System.Action actionStartBattle;

    public BaseData baseData = new BaseData();

    /// <summary>
    /// LoadFromFile rejects any file whose Version differs from this value, and SaveToFile stamps
    /// it into every file it writes.
    /// </summary>
    public int curVersion = 1;
    /// <summary>
    /// These three count arrays are filled per wave by LoadFromFile. ClearData replaces them with
    /// fresh zeroed arrays.
    /// </summary>
    public int[] heroCharNum = new int[MaxPathNodeNum];
    public int[] enemyCharNum = new int[MaxPathNodeNum];
    public int[] warDataCount = new int[MaxPathNodeNum];
    /// <summary>
    /// Slots start null and are filled by Init. ClearData, LoadFromFile and the playback loops
    /// dereference every slot without checking.
    /// </summary>
    public WaveData[] arrayBattleData = new WaveData[MaxPathNodeNum];
    /// <summary>
    /// Set by LoadFromFile only after all of its checks pass, and by SaveToFile. GetStartSeqName
    /// reads its last character.
    /// </summary>
    private string xmlFileName = string.Empty;
    public int PlaySpeed = 2;
    public float RoundWaitingTime = 0.5f;

    /// <summary>
    /// Index of the wave being played, from 0 to 3. PreviewOneWave sets it, PreviewNext advances
    /// it, and it is reset to 0 when playback finishes.
    /// </summary>
    public int curWave;

    /// <summary>
    /// Creates only the slots that are still null, so any WaveData already present is kept.
    /// </summary>
    protected override void Init()
    {
        for (int i = 0; i < arrayBattleData.Length; i++)
        {
            if (arrayBattleData[i] == null)
            {
                arrayBattleData[i] = new WaveData();
            }
        }
    }
    /// <summary>
    /// Spawns enemies first, then heroes. Visible entries are created on their grid, while hidden
    /// ones only get their resources preloaded through PreloadCharacter. index must be from 0 to 3.
    /// </summary>
    public void CreateOneWaveCharacter(int index)
    {
        foreach (CharData charData in arrayBattleData[index].listEnemyData)
        {
            if (charData.isShow)
            {
                BattleVideo.instance.CreateCharacter(
                    (int)Battle.Camp.Rival,
                    charData.teamIndex,
                    charData.templateID,
                    charData.hp,
                    charData.quality,
                    charData.gridIndex
                );
            }
            else
            {
                BattleVideo.instance.PreloadCharacter(charData.templateID);
            }
        }
        foreach (CharData charData in arrayBattleData[index].listHeroData)
        {
            if (charData.isShow)
            {
                BattleVideo.instance.CreateCharacter(
                    (int)Battle.Camp.Ally,
                    charData.teamIndex,
                    charData.templateID,
                    charData.hp,
                    charData.quality,
                    charData.gridIndex
                );
            }
            else
            {
                BattleVideo.instance.PreloadCharacter(charData.templateID);
            }
        }
    }
    /// <summary>
    /// Returns without doing anything if there is no battle or path. The path jump always happens,
    /// but characters are despawned and respawned only while a current scene exists.
    /// </summary>
    public void GotoNode(int wave)
    {
        if (Battle.Instance == null ||
            Battle.Instance.Path == null)
        {
            return;
        }
        Battle.Instance.Path.JumpTo(wave);

        if (SceneManager.CurrentScene)
        {
            Battle.DespawnInVideoMode();
            CreateOneWaveCharacter(wave);
        }
    }
    /// <summary>
    /// The OnStep handler is assigned, not added, before NextStep so that it catches the end of
    /// this step. On arrival it idles the team, clears the old wave and spawns curWave, which
    /// PreviewNext has already advanced, then calls recall.
    /// </summary>
    void MoveToNode(System.Action recall)
    {
        Battle.Instance.Path.OnStep = (int step, bool ret) =>
        {
            Battle.Instance.PlayIdle();
            Battle.DespawnInVideoMode();
            CreateOneWaveCharacter(curWave);
            if (recall != null)
            {
                recall();
            }
        };
        Battle.Instance.PlayRunning();
        Battle.Instance.Path.NextStep();
    }
    /// <summary>
    /// Rebuilds the wave's action tree (action, then target, then effect) as WarData in recorded
    /// order. curWave is set before Preview so that GetWarRoundData and GetCharacterData refer to
    /// this wave during playback. In the chain used here, recall is PreviewNext.
    /// </summary>
    public void PreviewOneWave(int index, VoidCallback recall)
    {
        List<WarData> dataList = new List<WarData>();
        foreach (WarRoundData round in arrayBattleData[index].listWarData)
        {
            WarData data = new WarData();
            data.camp_id = round.camp;
            data.skill_id = round.skill;
            data.old_grid_id = round.from;
            data.new_grid_id = round.to;
            foreach (WarDetail detail in round.listWarDetail)
            {
                SkillEffectData sdata = new SkillEffectData();
                sdata.camp_id = detail.camp;
                sdata.gird_id = detail.grid;
                foreach (WarEffect effect in detail.listWarEffect)
                {
                    EffectData edata = new EffectData();
                    edata.id = effect.id;
                    edata.round = effect.round;
                    edata.skill_effect_type = effect.type;
                    edata.cur_hp = effect.curVal;
                    edata.value = effect.value;
                    sdata.effect.Add(edata);
                }
                data.data.Add(sdata);
            }
            dataList.Add(data);
        }
        curWave = index;
        Preview(dataList, recall);
    }

    /// <summary>
    /// Unsubscribes itself first, so each PreviewBattle subscription starts playback only once,
    /// even if onVideoStart fires again.
    /// </summary>
    void DoPreviewOneWave()
    {
        Battle.onVideoStart -= DoPreviewOneWave;
        StartCoroutine(PlayNext());
    }

    /// <summary>
    /// Waits a fixed 2.5 seconds, then plays curWave, which the VideoEnter callback has already
    /// reset to 0.
    /// </summary>
    private IEnumerator PlayNext()
    {
        yield return new WaitForSeconds(2.5f);
        PreviewOneWave(this.curWave, PreviewNext);
    }

    /// <summary>
    /// Hides the battle underpainting and closes the UI, then gathers template IDs from all four
    /// waves so the scene can load them. Duplicates are kept. Enemy IDs are split by IsNPC, while
    /// hero IDs are never checked.
    /// </summary>
    public void PreviewBattle()
    {
        Battle.Instance.SetUnderpaintingActive(false);
        UIManager.Instance().CloseAll();
        UIManager.Instance().CloseWindow(WinID.UIMain);
        UIManager.Instance().CloseWindow(WinID.UILeague);
        UIManager.Instance().CloseWindow(WinID.UIQuitAnim);
        
        List<int> heroTemplateIDList = new List<int>();
        List<int> enemyTemplateIDList = new List<int>();
        List<int> npcTemplateIDList = new List<int>();
        // Every wave slot must be non-null here, which Init ensures.
        for (int i = 0; i < MaxPathNodeNum; i++)
        {
            foreach (CharData data in arrayBattleData[i].listHeroData)
            {
                heroTemplateIDList.Add(data.templateID);
            }
            foreach (CharData data in arrayBattleData[i].listEnemyData)
            {
                if (IsNPC(data.templateID))
                {
                    npcTemplateIDList.Add(data.templateID);
                }
                else
                {
                    enemyTemplateIDList.Add(data.templateID);
                }
            }
        }

        // Subscribed before VideoEnter so the start event cannot fire before the handler is
        // attached.
        Battle.onVideoStart += DoPreviewOneWave;

        BattleScene.VideoEnter(baseData.sceneID.ToString(), heroTemplateIDList, enemyTemplateIDList, npcTemplateIDList, () => 
        {
            if (actionStartBattle != null)
            {
                actionStartBattle();
            }
            curWave = 0;
            GotoNode(curWave);
        });
    }
    private string GetStartSeqName()
    {
        int seqNumber = 0;
        // Only the last character of the file name is parsed, so "Story1" gives 1. If it is not a
        // digit, TryParse leaves seqNumber at 0 and an empty name is returned.
        System.Int32.TryParse(xmlFileName.Substring(xmlFileName.Length - 1, 1), out seqNumber);
        // With the bounds 1 to 1, only seqNumber 1 produces a name. For example, "Story1" gives
        // "SeqNewcomer1" and "Story2" gives an empty string. xmlFileName must not be empty, or
        // Substring is called with a start of -1 and throws.
        if (seqNumber >= 1 && seqNumber <= 1)
        {
            return "SeqNewcomer" + seqNumber.ToString();
        }
        
        return string.Empty;
        
    }

    /// <summary>
    /// Continues only if the next index is below 4 and that wave has at least one action, so an
    /// empty wave ends playback even if later waves hold actions. For example, after wave 3,
    /// curWave becomes 4, fails the bounds test, is reset to 0, and actionFinishBattle runs.
    /// </summary>
    void PreviewNext()
    {
        curWave++;
        if (curWave < MaxPathNodeNum && arrayBattleData[curWave].listWarData.Count > 0)
        {
            MoveToNode(() =>
            {
                PreviewOneWave(this.curWave, PreviewNext);
            });
        }
        else
        {
            curWave = 0;
            if (actionFinishBattle != null)
            {
                actionFinishBattle();
            }
        }
    }

    /// <summary>
    /// State for PreviewAll: the file being played, a 1-based step counter, and the callback that
    /// Quit's skip path also runs.
    /// </summary>
    private string stepPlayFile;
    private int curPlayStep;
    private System.Action finishPreview;
    /// <summary>
    /// Plays "Story1" and replaces actionFinishBattle with a step counter. When that file finishes,
    /// curPlayStep becomes 2, the test for at most 1 fails, and the battle is quit, the video
    /// reset, this object destroyed and recall run. recall is also kept in finishPreview for Quit.
    /// </summary>
    public void PreviewAll(System.Action recall)
    {
        finishPreview = recall;
        curPlayStep = 1;
        actionFinishBattle = delegate()
        {
            curPlayStep++;
            if (curPlayStep <= 1)
            {
                stepPlayFile = string.Format("Story{0}", curPlayStep);
                LoadFromFile(stepPlayFile);
                PreviewBattle();
            }
            else
            {
                BattleScene.QuitBattle();
                Battle.ResetMainBattleVideo();
                Object.Destroy(this.gameObject);

                if (recall != null)
                {
                    recall();
                }
            }            
        };

        stepPlayFile = string.Format("Story{0}", curPlayStep);
        LoadFromFile(stepPlayFile);
        PreviewBattle();
    }

    /// <summary>
    /// Only closes the story window and installs ActionPlayer.SkipCallback. The reset, the
    /// destruction of this object and finishPreview run only when ActionPlayer invokes that
    /// callback, and this path does not call BattleScene.QuitBattle.
    /// </summary>
    public void Quit()
    {
        UIManager.Instance().CloseWindow(WinID.UIStoryMode);
        ActionPlayer.SkipCallback = delegate()
        {
            Battle.ResetMainBattleVideo();
            Object.Destroy(this.gameObject);

            if( finishPreview != null )
            {
                finishPreview();
            }
        };
    }

    /// <summary>
    /// Empties each wave's lists but keeps the WaveData objects. baseData and the count arrays are
    /// replaced, while xmlFileName and curWave are left untouched.
    /// </summary>
    public void ClearData()
    {
        for (int i = 0; i < MaxPathNodeNum; i++)
        {
            baseData = new BaseData();
            arrayBattleData[i].listHeroData.Clear();
            arrayBattleData[i].listEnemyData.Clear();
            arrayBattleData[i].listWarData.Clear();
            heroCharNum = new int[MaxPathNodeNum];
            enemyCharNum = new int[MaxPathNodeNum];
            warDataCount = new int[MaxPathNodeNum];
        }
    }
    /// <summary>
    /// Loads the TextAsset at Resources/WarData/&lt;xmlFile&gt;, with no extension as
    /// Resources.Load expects. Returns false if the asset is missing, the version differs, or the
    /// wave count is not 4. Waves are read in document order into slots 0 to 3, and each list is
    /// cleared before it is refilled.
    /// </summary>
    public bool LoadFromFile(string xmlFile)
    {
        XmlDocument xmlDoc = new XmlDocument();

        string strPath = string.Format("WarData/{0}", xmlFile);
        TextAsset textAsset = Resources.Load<TextAsset>(strPath);

        if (textAsset == null)
        {
            Debug.LogError("no such file");
            return false;
        }

        string strText = textAsset.ToString();
        xmlDoc.LoadXml(strText);

        XmlNode verNode = xmlDoc.SelectSingleNode("Battle/Version");
        int ver;
        // A non-numeric Version parses to 0, which differs from curVersion 1, so such a file is
        // rejected.
        System.Int32.TryParse(verNode.InnerText, out ver);
        if (ver != curVersion)
        {
            Debug.LogError("文件版本不对，无法打开!");
            return false;
        }

        XmlNode baseNode = xmlDoc.SelectSingleNode("Battle/Base");
        System.Int32.TryParse(baseNode.SelectSingleNode("Scene").InnerText, out baseData.sceneID);

        System.Int32.TryParse(baseNode.SelectSingleNode("PlaySpeed").InnerText, out baseData.playSpeed);

        XmlNodeList nodeList = xmlDoc.SelectNodes("Battle/Wave");

        // This check runs after baseData has already been overwritten but before any wave slot is
        // touched. A rejected file therefore keeps the previous waves while leaving the new scene
        // ID and play speed in place.
        if (nodeList.Count != MaxPathNodeNum)
        {
            Debug.LogError("战斗波数量不对!");
            return false;
        }
        xmlFileName = xmlFile;
        int index = 0;
        foreach (XmlNode node in nodeList)
        {
            XmlNodeList childNode = node.SelectNodes("Characters/Hero");
            this.arrayBattleData[index].listHeroData.Clear();
            this.heroCharNum[index] = childNode.Count;
            foreach (XmlNode charNode in childNode)
            {
                CharData charData = new CharData();

                System.Int32.TryParse(charNode.SelectSingleNode("Team").InnerText, out charData.teamIndex);
                System.Int32.TryParse(charNode.SelectSingleNode("TemplateID").InnerText, out charData.templateID);
                System.Int32.TryParse(charNode.SelectSingleNode("HP").InnerText, out charData.hp);
                System.Int32.TryParse(charNode.SelectSingleNode("Quality").InnerText, out charData.quality);
                System.Int32.TryParse(charNode.SelectSingleNode("Grid").InnerText, out charData.gridIndex);
                // Only the exact text "True" counts as shown, which matches what bool.ToString
                // writes in SaveToFile. "true" in lower case reads as false.
                charData.isShow = charNode.SelectSingleNode("InitShow").InnerText == "True";

                this.arrayBattleData[index].listHeroData.Add(charData);
            }


            childNode = node.SelectNodes("Characters/Enemy");
            this.arrayBattleData[index].listEnemyData.Clear();
            this.enemyCharNum[index] = childNode.Count;
            foreach (XmlNode charNode in childNode)
            {
                CharData charData = new CharData();

                System.Int32.TryParse(charNode.SelectSingleNode("Team").InnerText, out charData.teamIndex);
                System.Int32.TryParse(charNode.SelectSingleNode("TemplateID").InnerText, out charData.templateID);
                System.Int32.TryParse(charNode.SelectSingleNode("HP").InnerText, out charData.hp);
                System.Int32.TryParse(charNode.SelectSingleNode("Quality").InnerText, out charData.quality);
                System.Int32.TryParse(charNode.SelectSingleNode("Grid").InnerText, out charData.gridIndex);
                charData.isShow = charNode.SelectSingleNode("InitShow").InnerText == "True";

                this.arrayBattleData[index].listEnemyData.Add(charData);
            }

            childNode = node.SelectNodes("Action/WarData");
            this.arrayBattleData[index].listWarData.Clear();
            this.warDataCount[index] = childNode.Count;
            foreach (XmlNode charNode in childNode)
            {
                WarRoundData warData = new WarRoundData();

                System.Int32.TryParse(charNode.SelectSingleNode("Camp").InnerText, out warData.camp);
                System.Int32.TryParse(charNode.SelectSingleNode("Skill").InnerText, out warData.skill);
                System.Int32.TryParse(charNode.SelectSingleNode("From").InnerText, out warData.from);
                System.Int32.TryParse(charNode.SelectSingleNode("To").InnerText, out warData.to);
                System.Int32.TryParse(charNode.SelectSingleNode("UseCharacter").InnerText, out warData.characterMask);
                int special;
                System.Int32.TryParse(charNode.SelectSingleNode("SpecialAction").InnerText, out special);
                // No range check is made, so any integer becomes a SpecialAction value.
                warData.specialAction = (SpecialAction)special;
                XmlNodeList detailList = charNode.SelectNodes("Detail");
                if( detailList == null )
                {
                    warData.detailNum = 0;
                    continue;
                }
                warData.detailNum = detailList.Count;
                foreach (XmlNode detailNode in detailList)
                {
                    WarDetail warDetail = new WarDetail();

                    System.Int32.TryParse(detailNode.SelectSingleNode("Camp").InnerText, out warDetail.camp);
                    System.Int32.TryParse(detailNode.SelectSingleNode("Grid").InnerText, out warDetail.grid);

                    XmlNodeList effectList = detailNode.SelectNodes("Effect");

                    if( effectList == null )
                    {
                        warDetail.effectNum = 0;
                        continue;
                    }
                    
                    warDetail.effectNum = effectList.Count;
                    foreach (XmlNode effectNode in effectList)
                    {
                        WarEffect warEffect = new WarEffect();
                        System.Int32.TryParse(effectNode.SelectSingleNode("ID").InnerText, out warEffect.id);
                        System.Int32.TryParse(effectNode.SelectSingleNode("Round").InnerText, out warEffect.round);
                        System.Int32.TryParse(effectNode.SelectSingleNode("Type").InnerText, out warEffect.type);
                        System.Int32.TryParse(effectNode.SelectSingleNode("CurVal").InnerText, out warEffect.curVal);
                        System.Int32.TryParse(effectNode.SelectSingleNode("Value").InnerText, out warEffect.value);

                        warDetail.listWarEffect.Add(warEffect);
                    }

                    warData.listWarDetail.Add(warDetail);
                }

                this.arrayBattleData[index].listWarData.Add(warData);
            }

            index++;
        }

        return true;
    }
    /// <summary>
    /// Writes to Assets/Game/Resources/WarData/&lt;name&gt;.xml under Application.dataPath, the
    /// folder that LoadFromFile's Resources path reads from. Any existing file is deleted first.
    /// Element names and nesting mirror what LoadFromFile selects, and the count fields are not
    /// written because they are re-derived on load.
    /// </summary>
    public void SaveToFile(string xmlFile)
    {
        xmlFileName = xmlFile;
        string strPath = string.Format(Application.dataPath + "/Game/Resources/WarData/{0}.xml", xmlFile);
        if (File.Exists(strPath))
        {
            File.Delete(strPath);
        }
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement root = xmlDoc.CreateElement("Battle");
        xmlDoc.AppendChild(root);
        //version
        XmlElement ver = xmlDoc.CreateElement("Version");
        ver.InnerText = curVersion.ToString();
        root.AppendChild(ver);
        //base
        XmlElement baseElement = xmlDoc.CreateElement("Base");
        root.AppendChild(baseElement);

        XmlElement sceneID = xmlDoc.CreateElement("Scene");
        sceneID.InnerText = baseData.sceneID.ToString();
        baseElement.AppendChild(sceneID);

        XmlElement playSpeed = xmlDoc.CreateElement("PlaySpeed");
        playSpeed.InnerText = baseData.playSpeed.ToString();
        baseElement.AppendChild(playSpeed);

        // All four waves are written even when empty, so a saved file always passes LoadFromFile's
        // wave-count check.
        for (int i = 0; i < MaxPathNodeNum; i++)
        {
            XmlElement wave = xmlDoc.CreateElement("Wave");
            root.AppendChild(wave);
            //characters
            XmlElement characters = xmlDoc.CreateElement("Characters");
            wave.AppendChild(characters);

            foreach (CharData data in this.arrayBattleData[i].listHeroData)
            {
                XmlElement hero = xmlDoc.CreateElement("Hero");
                characters.AppendChild(hero);
                XmlElement teamIndex = xmlDoc.CreateElement("Team");
                teamIndex.InnerText = data.teamIndex.ToString();
                hero.AppendChild(teamIndex);
                XmlElement templateID = xmlDoc.CreateElement("TemplateID");
                templateID.InnerText = data.templateID.ToString();
                hero.AppendChild(templateID);
                XmlElement hp = xmlDoc.CreateElement("HP");
                hp.InnerText = data.hp.ToString();
                hero.AppendChild(hp);
                XmlElement quality = xmlDoc.CreateElement("Quality");
                quality.InnerText = data.quality.ToString();
                hero.AppendChild(quality);
                XmlElement gridIndex = xmlDoc.CreateElement("Grid");
                gridIndex.InnerText = data.gridIndex.ToString();
                hero.AppendChild(gridIndex);
                XmlElement isShow = xmlDoc.CreateElement("InitShow");
                // bool.ToString writes "True" or "False", the form LoadFromFile compares against.
                isShow.InnerText = data.isShow.ToString();
                hero.AppendChild(isShow);
            }

            foreach (CharData data in this.arrayBattleData[i].listEnemyData)
            {
                XmlElement enemy = xmlDoc.CreateElement("Enemy");
                characters.AppendChild(enemy);
                XmlElement teamIndex = xmlDoc.CreateElement("Team");
                teamIndex.InnerText = data.teamIndex.ToString();
                enemy.AppendChild(teamIndex);
                XmlElement templateID = xmlDoc.CreateElement("TemplateID");
                templateID.InnerText = data.templateID.ToString();
                enemy.AppendChild(templateID);
                XmlElement hp = xmlDoc.CreateElement("HP");
                hp.InnerText = data.hp.ToString();
                enemy.AppendChild(hp);
                XmlElement quality = xmlDoc.CreateElement("Quality");
                quality.InnerText = data.quality.ToString();
                enemy.AppendChild(quality);
                XmlElement gridIndex = xmlDoc.CreateElement("Grid");
                gridIndex.InnerText = data.gridIndex.ToString();
                enemy.AppendChild(gridIndex);
                XmlElement isShow = xmlDoc.CreateElement("InitShow");
                isShow.InnerText = data.isShow.ToString();
                enemy.AppendChild(isShow);
            }

            XmlElement action = xmlDoc.CreateElement("Action");
            wave.AppendChild(action);
            foreach (WarRoundData data in this.arrayBattleData[i].listWarData)
            {
                XmlElement wardata = xmlDoc.CreateElement("WarData");
                action.AppendChild(wardata);
                XmlElement camp = xmlDoc.CreateElement("Camp");
                camp.InnerText = data.camp.ToString();
                wardata.AppendChild(camp);
                XmlElement skill = xmlDoc.CreateElement("Skill");
                skill.InnerText = data.skill.ToString();
                wardata.AppendChild(skill);
                XmlElement from = xmlDoc.CreateElement("From");
                from.InnerText = data.from.ToString();
                wardata.AppendChild(from);
                XmlElement to = xmlDoc.CreateElement("To");
                to.InnerText = data.to.ToString();
                wardata.AppendChild(to);
                XmlElement useCharacter = xmlDoc.CreateElement("UseCharacter");
                useCharacter.InnerText = data.characterMask.ToString();
                wardata.AppendChild(useCharacter);
                XmlElement special = xmlDoc.CreateElement("SpecialAction");
                // Stored as its integer so LoadFromFile can parse it back with Int32.TryParse.
                special.InnerText = ((int)data.specialAction).ToString();
                wardata.AppendChild(special);

                foreach (WarDetail detailData in data.listWarDetail)
                {
                    XmlElement detail = xmlDoc.CreateElement("Detail");
                    wardata.AppendChild(detail);
                    XmlElement detailcamp = xmlDoc.CreateElement("Camp");
                    detailcamp.InnerText = detailData.camp.ToString();
                    detail.AppendChild(detailcamp);
                    XmlElement dgrid = xmlDoc.CreateElement("Grid");
                    dgrid.InnerText = detailData.grid.ToString();
                    detail.AppendChild(dgrid);

                    foreach (WarEffect effectData in detailData.listWarEffect)
                    {
                        XmlElement effect = xmlDoc.CreateElement("Effect");
                        detail.AppendChild(effect);
                        XmlElement id = xmlDoc.CreateElement("ID");
                        id.InnerText = effectData.id.ToString();
                        effect.AppendChild(id);
                        XmlElement round = xmlDoc.CreateElement("Round");
                        round.InnerText = effectData.round.ToString();
                        effect.AppendChild(round);
                        XmlElement type = xmlDoc.CreateElement("Type");
                        type.InnerText = effectData.type.ToString();
                        effect.AppendChild(type);
                        XmlElement curVal = xmlDoc.CreateElement("CurVal");
                        curVal.InnerText = effectData.curVal.ToString();
                        effect.AppendChild(curVal);
                        XmlElement value = xmlDoc.CreateElement("Value");
                        value.InnerText = effectData.value.ToString();
                        effect.AppendChild(value);
                    }
                }
            }
        }

        xmlDoc.Save(strPath);
    }

    /// <summary>
    /// Static callback that OnFinish runs after the quit window is destroyed and the video is
    /// reset.
    /// </summary>
    static VoidCallback _onFinish;
    /// <summary>
    /// Any exception from the teardown or from the callback is logged through Main.LogException and
    /// not rethrown to ForceCompleted's caller.
    /// </summary>
    static void OnFinish()
    {
        try
        {
            UIManager.Instance().Destroy(WinID.UIQuitAnim);
            Battle.ResetMainBattleVideo();
            if (_onFinish != null)
            {
                _onFinish();
            }
        }
        catch (System.Exception exception)
        {
            Main.LogException(exception);
        }
    }

    /// <summary>
    /// Hands the converted actions to ActionPlayer along with the callback. It is static, so it
    /// does not read curWave.
    /// </summary>
    public static void Preview(List<WarData> listWarData,VoidCallback recall)
    {
        ActionPlayer.Play(listWarData, recall);
    }

    /// <summary>
    /// Sets the skip flag before tearing down, so ActionPlayer sees the skip by the time OnFinish
    /// resets the video.
    /// </summary>
    public static void ForceCompleted()
    {
        ActionPlayer.IsSkip = true;
        OnFinish();
    }

    /// <summary>
    /// index is relative to curWave's action list, and the List indexer throws if it is out of
    /// range.
    /// </summary>
    public WarRoundData GetWarRoundData(int index)
    {
        return arrayBattleData[curWave].listWarData[index];
    }
    /// <summary>
    /// Any camp other than Ally returns the enemy list. The live list is returned, so edits change
    /// the loaded wave.
    /// </summary>
    public List<CharData> GetCharacterData(int camp)
    {
        if (camp == (int)Battle.Camp.Ally)
        {
            return arrayBattleData[curWave].listHeroData;
        }
        else
        {
            return arrayBattleData[curWave].listEnemyData;
        }
    }

    /// <summary>
    /// Allies are always heroes. A rival is created as an NPC when IsNPC matches, ignoring hp and
    /// quality. Otherwise a BagGoods item is built from the template and quality only to read its
    /// qualityType.
    /// </summary>
    public void CreateCharacter(int camp, int teamIndex, int templateID, int hp, int quality, int gridIndex)
    {
        if (camp == (int)Battle.Camp.Ally)
        {
            int id = BagGoods.GetID(BagGoodsType.Hero, templateID, quality);
            BagGoods backpackItem = BagDataManager.instance.Create<BagGoods>(id);

            Battle.Instance.CreateAllyHero(templateID, hp, backpackItem.qualityType, gridIndex, teamIndex, false);
        }
        else
        {
            if (IsNPC(templateID))
            {
                Battle.Instance.CreateNPC(templateID, gridIndex, teamIndex);
            }
            else
            {
                int id = BagGoods.GetID(BagGoodsType.Hero, templateID, quality);
                BagGoods backpackItem = BagDataManager.instance.Create<BagGoods>(id);
                Battle.Instance.CreateRivalHero(templateID, hp, backpackItem.qualityType, gridIndex, teamIndex);
            }
        }
    }

    /// <summary>
    /// The effect is placed at the occupant's model centre if the grid has one, otherwise at the
    /// grid itself. The character is created only when the effect's callback fires, not right away.
    /// </summary>
    public void AddCharacter(int camp, int teamIndex, int templateID, int hp, int quality, int gridIndex)
    {
        Grid grid = Battle.Instance.GetGrid(gridIndex, camp == (int)Battle.Camp.Rival);
        Vector3 pos = grid.Entity ? grid.Entity.GetModelCenter() : grid.transform.position;

        Magic.PlayMagic("heroappear", "@", pos, GamePoolType.Unreuseable, 0f, null, delegate(GameObject magic)
        {
            CreateCharacter(camp, teamIndex, templateID, hp, quality, gridIndex);
        });
    }
    /// <summary>
    /// Looks up the grid by team index and does nothing if none is found. The vanish effect is
    /// started and the grid despawned at once, without waiting for the effect.
    /// </summary>
    public void RemoveCharacter(int camp, int teamID)
    {
        Grid grid = Battle.Instance.GetGridByTeamIndex(teamID, camp == (int)Battle.Camp.Rival);
        if (grid != null)
        {
            Vector3 pos = grid.Entity ? grid.Entity.GetModelCenter() : grid.transform.position;
            Magic.PlayMagic("herodisappear1", "@", pos, GamePoolType.Battle, 0f, null, delegate(GameObject magic) { });
            grid.Despawn();
        }
    }

    /// <summary>
    /// Runs as a coroutine on this object, so it stops if this object's GameObject is destroyed.
    /// </summary>
    public void PreloadCharacter(int templateID)
    {
        StartCoroutine(LoadHideCharacter(templateID));
    }

    /// <summary>
    /// Contains no yield of its own and returns the pool's preload enumerator for StartCoroutine to
    /// run. The IsNPC result selects NPC or hero resources.
    /// </summary>
    IEnumerator LoadHideCharacter(int templateID)
    {
        List<ResourceMgr.PreloadInfo> preloadList;
        if (IsNPC(templateID))
        {
            preloadList = BattleResource.GetResourcesPreloadInfo(templateID, true);
        }
        else
        {
            preloadList = BattleResource.GetResourcesPreloadInfo(templateID, false);
        }
        return ResourceMgr.Instance.PreloadByPool(preloadList, null, true);
    }

    /// <summary>
    /// True while the current battle is running as a video.
    /// </summary>
    public bool PlayingStatus
    {
        get
        {
            return Battle.Instance.BattleType == Battle.Type.Video;
        }
    }

    /// <summary>
    /// Classifies by digit count alone: 12345 has five characters and is an NPC, while 1234 and
    /// 123456 are not. A negative such as -1234 also formats to five characters.
    /// </summary>
    public static bool IsNPC(int templateID)
    {
        if (templateID.ToString().Length == 5)
            return true;
        else
            return false;
    }
}

/// <summary>
/// Static registry of buff effect objects keyed by model ID. It survives across battles until
/// entries are removed or RemoveAllVfx clears it.
/// </summary>
public static class Buff
{
    public static readonly Dictionary<int, List<GameObject>> buffVfxObjects = new Dictionary<int, List<GameObject>>(100);

    #region Buff vfx
    /// <summary>
    /// Null objects are ignored and an object already listed for the model is not added twice. The
    /// list is created on first use.
    /// </summary>
    public static void AddVfx(int modelID, GameObject go)
    {
        if (go == null) return;
        List<GameObject> list;
        if (buffVfxObjects.TryGetValue(modelID, out list))
        {
            if (!list.Contains(go))
            {
                list.Add(go);
            }
        }
        else
        {
            list = new List<GameObject>();
            list.Add(go);
            buffVfxObjects[modelID] = list;
        }
    }

    /// <summary>
    /// Removes the object from its model's list if it is listed, but despawns it either way.
    /// Emptied lists stay in the dictionary.
    /// </summary>
    public static void RemoveVfx(int modelID, GameObject go, GamePoolType poolType)
    {
        if (go == null)
        {
            return;
        }

        List<GameObject> list;
        if (buffVfxObjects.TryGetValue(modelID, out list))
        {
            list.Remove(go);
        }
        ResourceMgr.Instance.DespawnByPool(go, poolType, 0f);
    }

    /// <summary>
    /// Returns without despawning anything when the model has no entry.
    /// </summary>
    public static void RemoveVfx(int modelID, GamePoolType poolType)
    {
        List<GameObject> list;
        if (!buffVfxObjects.TryGetValue(modelID, out list))
        {
            return;
        }

        // The objects are despawned and the model's entry is dropped, so the dictionary no longer
        // holds references to them.
        foreach (GameObject go in list)
        {
            ResourceMgr.Instance.DespawnByPool(go, poolType, 0f);
        }
        buffVfxObjects.Remove(modelID);
    }

    public static void RemoveAllVfx(GamePoolType poolType)
    {
        // Every tracked list is despawned with the same pool type, and the dictionary is then
        // cleared.
        foreach (List<GameObject> list in buffVfxObjects.Values)
        {
            foreach (GameObject go in list)
            {
                ResourceMgr.Instance.DespawnByPool(go, poolType, 0f);
            }
        }
        buffVfxObjects.Clear();
    }
    #endregion
}

/// <summary>
/// Percent values arrive scaled by 10000. For example, 2500 becomes 0.25 and shows as "25%", and
/// 1250 shows as "12.5%". Plain values use "####", so 150 shows as "150", 12.6 rounds to "13", and
/// 0 gives an empty string.
/// </summary>
public class EffectInfo
{
    public float realValue = 0;
    public bool IsPercent = false;
    public bool IsInvalid = true;

    public EffectInfo(bool invalid = true, float val = 0, bool percent = false)
    {
        IsInvalid = invalid;
        // val is a float, so the division keeps fractions.
        realValue = (float)(percent ? val / 10000 : val);
        IsPercent = percent;
    }

    public string GetValueString()
    {
        string str = IsPercent ? "0.##%" : "####";
        return realValue.ToString(str);
    }
}

/// <summary>
/// Plain data for one buff: the effect to play, its bind point, an effect ID, value and duration, a
/// text ID, and the computed EffectInfo.
/// </summary>
public class BuffConfig
{
    public string magic;
    public string bindName;
    public int effectID;
    public int effectValue;
    public float effectTime;
    public int magicTextID;
    public EffectInfo Effect;
}
