/*
 * Holds the player's formations, each five FormationUnit slots indexed by team position, and
 * per-formation equipment tables of five rows by three equips, filled by server pushes registered
 * in Init and by replies to formation requests. Each slot change ends in UpdateFormationsData,
 * which recomputes units in stages: base and passive stats, then formation-wide hero chance,
 * leader skill and talent bonuses, then nobility, equipment and final scaling, summing command and
 * power. A unit's Equips reads the current type's table, so currentType, also set by
 * GetFormationByType, is switched during recalculation. Simulated units use one separate temporary
 * table.
 */
using System;
using System.Collections.Generic;

public class FormationDataManager : MonoSingleton<FormationDataManager>
{
    /// <summary>
    /// One open level per slot; slots 0 and 1 are never assigned and stay 0, so they count as
    /// unlocked at any non-negative league level, while 2 to 4 are filled by InitOpenLevels.
    /// </summary>
    private int[] openLevels = new int[5];
    /// <summary>
    /// Only CreateFromServer adds entries; each array has five slots indexed by team_index, and a
    /// null slot is empty.
    /// </summary>
    private Dictionary<FormationsType, FormationUnit[]> formations = new Dictionary<FormationsType, FormationUnit[]>();
    /// <summary>
    /// Filled lazily per type by GetFormationEquipsByType, so an entry can exist for a type the
    /// server never sent.
    /// </summary>
    private Dictionary<FormationsType, Equip[][]> formationEquips = new Dictionary<FormationsType, Equip[][]>();
    /// <summary>
    /// Type that CurrentFormation and CurrentFormationEquips resolve against; it changes whenever
    /// GetFormationByType finds the requested type.
    /// </summary>
    private FormationsType currentType = FormationsType.Team;
    /// <summary>
    /// teamCommand and teamPower hold totals for the current type only, written at the end of
    /// UpdateFormationsData.
    /// </summary>
    private int teamCommand;
    private int teamPower;
    /// <summary>
    /// Used unchecked as an index into CurrentFormation, so it must stay within 0 to 4.
    /// </summary>
    private int selectMember;
    /// <summary>
    /// Active hero chance count stored by CountFormationUnitChance and shared across formation
    /// types; starting at int.MaxValue keeps the first count from showing the new-chance tip.
    /// </summary>
    private int activeChancesNum = int.MaxValue;

    public int SelectMember
    {
        get { return this.selectMember; }
        set { this.selectMember = value; }
    }

    public int TeamCommand
    {
        get { return this.teamCommand; }
    }

    public int TeamPower
    {
        get { return this.teamPower; }
    }

    public int[] OpenLevels
    {
        get { return this.openLevels; }
    }

    /// <summary>
    /// Reads the Level column of SystemLev rows 1, 2 and 3 into slots 2, 3 and 4; called at the end
    /// of CreateFromServer.
    /// </summary>
    private void InitOpenLevels()
    {
        this.openLevels[2] = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 1, PID.Level);
        this.openLevels[3] = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 2, PID.Level);
        this.openLevels[4] = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 3, PID.Level);
    }

    public FormationUnit[] GetFormationByType(FormationsType type)
    {
        FormationUnit[] formation;
        // A hit also makes this type current, so merely reading a formation changes what
        // CurrentFormation and the equip lookups return; a miss returns null and leaves
        // currentType as it was.
        if (this.formations.TryGetValue(type, out formation))
        {
            this.currentType = type;
            return formation;
        }
        return null;
    }

    /// <summary>
    /// Null until the server has sent the current type; each access repeats the lookup.
    /// </summary>
    public FormationUnit[] CurrentFormation
    {
        get { return GetFormationByType(this.currentType); }
    }
    
    /// <summary>
    /// Never returns null: a missing type gets a new five-by-three table of null equips, cached so
    /// dress calls and stat passes share it.
    /// </summary>
    private Equip[][] GetFormationEquipsByType(FormationsType type)
    {
        Equip[][] equips;
        if (this.formationEquips.TryGetValue(type, out equips))
        {
            return equips;
        }
        equips = new Equip[5][];
        for (int i = 0; i < equips.Length; i++)
        {
            equips[i] = new Equip[3];
        }
        this.formationEquips[type] = equips;
        return equips;
    }

    private Equip[][] CurrentFormationEquips
    {
        get { return GetFormationEquipsByType(this.currentType); }
    }

    /// <summary>
    /// num is a team position 0 to 4 indexing the current type's table; other values throw.
    /// </summary>
    public Equip[] GetEquipsByUnitPos(int num)
    {
        return CurrentFormationEquips[num];
    }

    /// <summary>
    /// One table shared by every simulated unit and not keyed by formation type, so two simulated
    /// units with the same position share a row.
    /// </summary>
    private Equip[][] tempFormationEquips = null;
    private Equip[][] TempFormationEquips
    {
        get
        {
            if (this.tempFormationEquips != null)
            {
                return this.tempFormationEquips;
            }
            this.tempFormationEquips = new Equip[5][];
            for (int i = 0; i < this.tempFormationEquips.Length; i++)
            {
                this.tempFormationEquips[i] = new Equip[3];
            }
            return this.tempFormationEquips;
        }
    }

    public Equip[] GetTempEquipsByUnitPos(int num)
    {
        return TempFormationEquips[num];
    }

    /// <summary>
    /// num picks the unit row and i the equip slot 0 to 2.
    /// </summary>
    public void SetTempEquipsByUnitPos(int num, int i,Equip equip)
    {
        TempFormationEquips[num][i] = equip;
    }

    public void ResetTempEquipsByUnitPos(int num)
    {
        // The row is emptied in place, so an Equip[] a caller already holds for it sees the slots
        // cleared.
        Equip[] equips = TempFormationEquips[num];
        for (int i = 0; i < equips.Length; i++)
        {
            equips[i] = null;
        }
    }

    protected override void Init()
    {
        base.Init();
        CNetworkManager.Instance().RegistMessageEventHandle(17, 1, this.CreateFromServer);
        CNetworkManager.Instance().RegistMessageEventHandle(17, 3, this.UpdateFormationData);
    }

    private void CreateFromServer(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        // Handles the full push: creates a type's slot array on first sight, places a unit at each
        // team_index, then recalculates with inited set so no power animation plays. Slots absent
        // from the message keep earlier units; an exception stops the remaining formations while
        // those already processed stay applied.
        try
        {
            HeroEraProto.SendAllFormation recv = (HeroEraProto.SendAllFormation)comm.Object;
            foreach (var formatt in recv.formation)
            {
                FormationsType index = (FormationsType)formatt.formation_id;
                // Ids of 3 or more are logged and skipped; e.g. formation_id 4 leaves formations
                // without an entry for it.
                if ((int)index >= 3)
                {
                    Main.LogError("formation_id:{0} form server is invalid!", index);
                    continue;
                }
                FormationUnit[] units;
                if (!this.formations.TryGetValue(index, out units))
                {
                    units = new FormationUnit[5];
                    this.formations[index] = units;
                }
                foreach (var unitData in formatt.unit)
                {
                    FormationUnit unit = new FormationUnit(unitData);
                    // A team_index outside 0 to 4 throws and ends processing of the message.
                    units[unitData.team_index] = unit;
                }
                UpdateFormationsData(index, true);
            }
            InitOpenLevels();
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }

    private void UpdateFormationData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        // Applies partial updates: a never-created type is skipped and a unit listed for an empty
        // slot is ignored, so this push refreshes existing units and cannot fill a slot.
        try
        {
            HeroEraProto.UpdateFormation recv = (HeroEraProto.UpdateFormation)comm.Object;
            foreach (var formatt in recv.formation)
            {
                FormationsType index = (FormationsType)formatt.formation_id;
                if ((int)index >= 3)
                {
                    Main.LogError("formation_id:{0} form server is invalid!", index);
                    continue;
                }
                FormationUnit[] units;
                if (!this.formations.TryGetValue(index, out units))
                {
                    continue;
                }
                foreach (var unitData in formatt.unit)
                {
                    FormationUnit unit = units[unitData.team_index];
                    if (unit != null)
                    {
                        unit.UpdateUnit(unitData);
                    }
                }
                UpdateFormationsData(index);
            }
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }

    public void UpdateFormationsData(FormationsType type, bool inited = false)
    {
        // Order matters: CountFirstStep resets each unit's attribute accumulator, so
        // formation-wide bonuses must follow it, and CountSecondStep reads Equips, which needs
        // this type made current. A type not yet received is left untouched, yet FormationUpdate
        // still fires.
        int totalCommand = 0;
        int totalPower = 0;
        FormationUnit[] units;
        if (this.formations.TryGetValue(type, out units))
        {
            foreach (var unit in units)
            {
                if (unit == null) continue;
                unit.CountFirstStep();
                totalCommand += unit.Command;
            }
            CountFormationUnitChance(units);
            CountHeaderSkillAdd(units);
            CountBeautyTalentAdd(units);
            // currentType points at type for the second and last steps so each unit's Equips reads
            // this type's table, and finally restores it even if a step throws.
            FormationsType lastType = this.currentType;
            this.currentType = type;
            try
            {
                foreach (var unit in units)
                {
                    if (unit == null) continue;
                    unit.CountSecondStep();
                    unit.CountLastStep();
                    totalPower += unit.power;
                }
            }
            finally
            {
                this.currentType = lastType;
            }
            // Recalculating another type updates its units but leaves teamCommand and teamPower
            // alone.
            if (type == this.currentType)
            {
                if (!inited)
                {
                    // Animates from the stored teamPower to the new total; skipped on the initial
                    // push so the first value appears without an effect.
                    Utils.PlayNumAddEffect(Config.instance.GetTextById(37018), totalPower, this.teamPower, true);
                }
                this.teamCommand = totalCommand;
                this.teamPower = totalPower;
            }
        }
        CSystemEventManager.Invoke(ESystemEventType.FormationUpdate, null);
    }

    public void UpdateCurFormationsData()
    {
        UpdateFormationsData(this.currentType);
    }

    private void CountFormationUnitChance(FormationUnit[] formation)
    {
        // Type-1 chances are formation bonuses: this pass clears each unit's heroChancesID and
        // gathers distinct type-1 ids from every unit's chanceArray. A chance activates when each
        // hero id it lists matches some unit's templateID; e.g. listing [101, 205] with units of
        // both templates gives two matches for two ids and both units get its effects, while with
        // only 101 present it is skipped.
        List<int> chances = new List<int>();
        foreach (FormationUnit unit in formation)
        {
            if (unit == null) continue;
            unit.heroChancesID.Clear();
            foreach (int chanceID in unit.baseHero.chanceArray)
            {
                // Ids already collected are skipped so two units sharing a chance apply it once.
                if (chances.Contains(chanceID))
                {
                    continue;
                }
                int type = Config.Instance.GetColumn<int>(Config.Table.HeroChance, chanceID, PID.Type);
                if (type == 1)
                {
                    chances.Add(chanceID);
                }
            }
        }
        int activeCount = 0;
        foreach (int id in chances)
        {
            int[] ids = Config.Instance.GetColumn<int[]>(Config.Table.HeroChance, id, PID.HeroID);
            if (ids == null) continue;
            List<FormationUnit> tempUnits = new List<FormationUnit>();
            foreach (int unitID in ids)
            {
                foreach (FormationUnit unit in formation)
                {
                    if (unit != null && unit.templateID == unitID)
                    {
                        tempUnits.Add(unit);
                        break;
                    }
                }
            }
            if (tempUnits.Count == ids.Length)
            {
                activeCount++;
                int[] effectIDs = Config.Instance.GetColumn<int[]>(Config.Table.HeroChance, id, PID.EffectID);
                int[] effectValues = Config.Instance.GetColumn<int[]>(Config.Table.HeroChance, id, PID.EffectValue);
                if (effectIDs == null || effectValues == null || effectIDs.Length != effectValues.Length)
                {
                    return;
                }
                for (int i = 0; i < effectIDs.Length; i++)
                {
                    foreach (FormationUnit unit in tempUnits)
                    {
                        unit.heroChancesID.Add(id);
                        unit.Attribute.Add(effectIDs[i], effectValues[i]);
                    }
                }
            }
        }
        // The tip shows only when more chances are active than at the previous count; e.g. 2 to 3
        // shows it, 3 to 2 does not.
        if (activeCount > this.activeChancesNum)
        {
            UITipManager.Instance().ShowTip(37162);
        }
        this.activeChancesNum = activeCount;
    }

    private void CountHeaderSkillAdd(FormationUnit[] formation)
    {
        // The leader is slot 0; its header skill's buff goes to units of the profession in that
        // skill's Valid column, or to all units when that value is 0.
        int headerSkill = formation[0].headerSkill;
        BuffConfig buffConfig = BuffHelper.GetSkillBuff(headerSkill);
        if (buffConfig != null)
        {
            int profession = Config.instance.GetColumn<int>(Config.Table.Skill, headerSkill, PID.Valid);
            SkillAdd(formation, profession, buffConfig.effectID, buffConfig.effectValue);
        }
    }

    private void CountBeautyTalentAdd(FormationUnit[] formation)
    {
        // Every learned talent skill with a buff config applies, filtered by the profession in its
        // own Valid property.
        IEnumerable<GoddessTalent.TalentSkill> charmSkills = GoddessTalent.Instance.GetLearnedSkills();
        foreach (var skill in charmSkills)
        {
            if (skill == null)
            {
                continue;
            }
            Property pro = skill.GetProperty();
            if (pro != null)
            {
                int skillID = pro.GetProperty<int>(PID.ID);
                BuffConfig buff = BuffHelper.GetSkillBuff(skillID);
                if (buff != null)
                {
                    int profession = pro.GetProperty<int>(PID.Valid);
                    SkillAdd(formation, profession, buff.effectID, buff.effectValue);
                }
            }
        }
    }

    private void SkillAdd(FormationUnit[] formation, int professionType, int effectID, int value)
    {
        // professionType 0 targets every occupied slot; any other value targets only units whose
        // Profession converts to that number, e.g. 2 reaches just units with Profession 2.
        foreach (FormationUnit unit in formation)
        {
            if (unit == null) continue;
            if (professionType == 0)
            {
                unit.Attribute.Add(effectID, value);
            }
            else if ((int)unit.Profession == professionType)
            {
                unit.Attribute.Add(effectID, value);
            }
        }
    }

    /// <summary>
    /// Recruit id of the last change request, read by TeamFormationReturn when the reply carries no
    /// unit; a second request before the reply replaces it.
    /// </summary>
    private long oldRecuitID;
    /// <summary>
    /// 请求改变阵型
    /// </summary>
    /// <param name='recuitID'>
    /// Recuit I.
    /// </param>
    /// <param name='teamPos'>
    /// Team position.
    /// </param>
    public void SendFormationsChangeReq(long recuitID,int teamPos)
    {
        HeroEraProto.ChangeFormationRequest request = new HeroEraProto.ChangeFormationRequest();
        oldRecuitID = recuitID;
        request.hero_recruit_id = (int)recuitID;
        request.new_index_id = (int)teamPos;

        CNetworkManager.Instance().SendMessageWithCD(request, cmd.CmdRootType.CMD_ROOT_FORMATION, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN, 3.0f, this.TeamFormationReturn,  (cmd.CmdMainType)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN);

    }

    private void TeamFormationReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.ChangeFormationReturn recv = (HeroEraProto.ChangeFormationReturn)comm.Object;
            // On success with no unit in the reply, the selected slot's unit is re-pointed to the
            // requested hero, keeping its team and battle positions; otherwise the returned unit
            // replaces the one at its team_index and becomes selected. Both paths recalculate and
            // fire OnFormation; a nonzero retcode is shown as a tip.
            if (recv.retcode == 0)
            {
                if (this.CurrentFormation == null)
                {
                    return;
                }
                if (recv.unit == null)
                {
                    FormationUnit oldUnit = this.CurrentFormation[this.selectMember];
                    if (oldUnit != null)
                    {
                        // A synthetic proto carries the old positions so UpdateUnit can swap in
                        // the new hero through its normal path.
                        HeroEraProto.FormationUnit unit = new HeroEraProto.FormationUnit();
                        unit.hero_recruit_id = (int)oldRecuitID;
                        unit.team_index = oldUnit.teamPos;
                        unit.fb_index = oldUnit.battlePos;
                        oldUnit.UpdateUnit(unit);
                    }
                }
                else
                {
                    FormationUnit unit = new FormationUnit(recv.unit);
                    this.CurrentFormation[recv.unit.team_index] = unit;
                    this.selectMember = recv.unit.team_index;
                }
                UpdateFormationsData(this.currentType);
                CSystemEventManager.Invoke(ESystemEventType.OnFormation, null);
            }
            else
            {
                UITipManager.Instance().ShowTip(recv.retcode);
            }
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    public void SendOutFormationReq(int teamPos)
    {
        HeroEraProto.OutTeamFormationRequest request = new HeroEraProto.OutTeamFormationRequest();
        request.index_id = teamPos;


        // OutFormationReturn clears the slot named by the reply's index, not teamPos.
        CNetworkManager.Instance().SendMessage(request, 17, 5, this.OutFormationReturn, cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE);

    }

    private void OutFormationReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.OutTeamFormationReturn recv = (HeroEraProto.OutTeamFormationReturn)comm.Object;
            // The slot is emptied and the formation recalculated before OutFormation fires, so
            // listeners see new totals; failure codes are ignored.
            if (recv.retcode == 0)
            {
                this.CurrentFormation[recv.index] = null;
                UpdateFormationsData(this.currentType);
                CSystemEventManager.Invoke(ESystemEventType.OutFormation, null);
            }
            else
            {
            }
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    public void SendSetHeaderReq(long recuitID)
    {
        HeroEraProto.SetLeaderRequest request = new HeroEraProto.SetLeaderRequest();
        request.hero_recruit_id = (int)recuitID;

        CNetworkManager.Instance().SendMessage(request, 17, 6, this.SetHeaderReturn, cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO);

    }

    private void SetHeaderReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.SetLeaderReturn recv = (HeroEraProto.SetLeaderReturn)comm.Object;
            // The leader goes to slot 0 and becomes selected; an other_unit in the reply is
            // rebuilt at its own team_index. Only the FormationUpdate event from the recalculation
            // fires.
            if (recv.retcode == 0)
            {
                this.selectMember = 0;
                FormationUnit unit = new FormationUnit(recv.leader_unit);
                this.CurrentFormation[0] = unit;
                if (recv.other_unit != null)
                {
                    FormationUnit otherUnit = new FormationUnit(recv.other_unit);
                    this.CurrentFormation[recv.other_unit.team_index] = otherUnit;
                }
                UpdateFormationsData(this.currentType);
            }
            else
            {
            }
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Single pending save callback: set when the send succeeds, invoked once by
    /// SaveFormationsReturn and then cleared; a second save before the reply replaces it.
    /// </summary>
    private Action<int> onSaveCallback;
    public void SendSaveFormationsReq(HeroEraProto.Formation formationPro, Action<int> saveCallback)
    {
        HeroEraProto.SaveFormationRequest request = new HeroEraProto.SaveFormationRequest();
        request.data = formationPro;
        bool request_done = CNetworkManager.Instance().SendMessageWithCD(request, cmd.CmdRootType.CMD_ROOT_FORMATION, cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM, 1.5f, this.SaveFormationsReturn, cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM);
        // When SendMessageWithCD returns false nothing is stored, so saveCallback is never called
        // for this request.
        if (request_done)
        {
            this.onSaveCallback = (int code) => {
                // After a successful save of formation_id 2, each fb_index is copied to battlePos
                // of the unit at the same team_index in CurrentFormation, logging empty slots;
                // saveCallback then gets the code in every case.
                if (code == CGlobleConfig.SERVER_RESULT_SUCCESS && formationPro.formation_id == 2)
                {
                    foreach (var u in formationPro.unit)
                    {
                        FormationUnit unit = this.CurrentFormation[u.team_index];
                        if (unit != null)
                        {
                            unit.battlePos = u.fb_index;
                        }
                        else
                        {
                            Main.LogError("Fatal error.");
                        }
                    }
                }
                if (saveCallback != null)
                {
                    saveCallback(code);
                }
            };
        }
    }

    private void SaveFormationsReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        HeroEraProto.SaveFormationReturn recv = (HeroEraProto.SaveFormationReturn)comm.Object;
        if (this.onSaveCallback != null)
        {
            this.onSaveCallback(recv.retcode);
            this.onSaveCallback = null;
        }
    }
    #region Formation Check
    public int GetMemberOpenLevel(int index)
    {
        // Returns -1 once the league level reaches the slot's open level, otherwise the level
        // required; e.g. openLevels[3] of 20 gives 20 at league level 15 and -1 at 20.
        int openLevel = this.openLevels[index];
        if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level >= openLevel)
        {
            return -1;
        }
        return openLevel;
    }

    public List<int> GetNotFormationIndex()
    {
        if (this.CurrentFormation == null)
        {
            return null;
        }
        List<int> idxList = new List<int>();
        for (int i = 0; i < this.CurrentFormation.Length; i++)
        {
            // Collects slots that are both empty and unlocked, in ascending order.
            if (this.CurrentFormation[i] == null && MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level >= this.openLevels[i])
            {
                idxList.Add(i);
            }
        }
        return idxList;
    }

    public int GetFormationNum()
    {
        if (this.CurrentFormation == null)
        {
            return 0;
        }
        int count = 0;
        foreach (FormationUnit unit in this.CurrentFormation)
        {
            if (unit != null)
            {
                count++;
            }
        }
        return count;
    }

    public bool OnFormation(long onlyID)
    {
        if (this.CurrentFormation == null)
        {
            return false;
        }
        foreach (FormationUnit unit in this.CurrentFormation)
        {
            // Matches one specific owned hero by onlyID, whereas OnFormationByTemplateID matches
            // any hero of a template.
            if (unit != null && unit.onlyID == onlyID)
            {
                return true;
            }
        }
        return false;
    }

    public bool OnFormationByTemplateID(int templateID)
    {
        if (this.CurrentFormation == null)
        {
            return false;
        }
        foreach (FormationUnit unit in this.CurrentFormation)
        {
            if (unit != null && unit.templateID == templateID)
            {
                return true;
            }
        }
        return false;
    }

    public FormationUnit GetFormationHeader()
    {
        if (this.CurrentFormation == null)
        {
            return null;
        }
        return this.CurrentFormation[0];
    }

    public FormationUnit GetSelectedFormationUnit()
    {
        if (this.CurrentFormation == null)
        {
            return null;
        }
        return this.CurrentFormation[this.selectMember];
    }

    public FormationUnit GetFormationUnitByPos(int teamPos)
    {
        if (this.CurrentFormation == null)
        {
            return null;
        }
        return this.CurrentFormation[teamPos];
    }

    public FormationUnit GetFormationUnit(long onlyID)
    {
        if (this.CurrentFormation == null)
        {
            return null;
        }
        foreach (FormationUnit unit in this.CurrentFormation)
        {
            if (unit != null && unit.onlyID == onlyID)
            {
                return unit;
            }
        }
        return null;
    }

    public bool JudgeEquipDressedByTemplateID(FormationUnit unit, int templateID)
    {
        if (unit == null)
        {
            return false;
        }
        // Checks the current type's equip row for the unit's teamPos by template, so any copy of
        // that equip template counts.
        Equip[] equips = GetEquipsByUnitPos(unit.teamPos);
        for (int i = 0; i < equips.Length; i++)
        {
            if (equips[i] != null && equips[i].templateID == templateID)
            {
                return true;
            }
        }
        return false;
    }

    public void SetFormationUnitEquip(Equip equip)
    {
        // equip.teamPos packs two slots: 0 means not worn, otherwise (teamPos - 1) / 3 is the unit
        // slot and (teamPos - 1) % 3 the equip slot; e.g. 8 gives unit slot 2, equip slot 1, and 1
        // to 15 covers five units of three equips. Older copies elsewhere are not cleared here.
        if (equip.teamPos == 0)
        {
            return;
        }
        int iesunitPos = (equip.teamPos - 1) / 3;
        int idx = (equip.teamPos - 1) % 3;
        Equip[] equips = GetEquipsByUnitPos(iesunitPos);
        equips[idx] = equip;
    }

    public string GetFormationUnitDescByEquip(Equip equip)
    {
        if (equip.teamPos == 0)
        {
            return string.Empty;
        }
        // Same decoding as SetFormationUnitEquip; an empty unit slot yields text 36954 with the
        // 1-based slot number, e.g. teamPos 8 shows 3.
        int iesunitPos = (equip.teamPos - 1) / 3;
        FormationUnit formationUnit = CurrentFormation[iesunitPos];
        if (formationUnit == null)
        {
            return string.Format(Config.instance.GetTextById(36954), iesunitPos + 1);
        }
        else
        {
            return Config.instance.GetTextById(23002) + BagGoods.GetColorTextOfQualityType(formationUnit.qualityType) + formationUnit.name;
        }
    }

    public void DressFormationUnitEquip(Equip equip)
    {
        if (equip.teamPos == 0 || this.CurrentFormation == null)
        {
            return;
        }

        // Clearing every entry with this onlyID first keeps an equip in at most one place before
        // it is written at its encoded position; stats are not recalculated here.
        foreach (var equips in this.CurrentFormationEquips)
        {
            for (int i = 0; i < equips.Length; i++)
            {
                if (equips[i] != null && equips[i].onlyID == equip.onlyID)
                {
                    // 将已经装备的同一装备清除装备状态
                    equips[i] = null;
                }
            }
        }

        SetFormationUnitEquip(equip);

    }
    #region Check
    public bool CheckCondition(FormationUnit unit, Hero hero, bool showTip = false)
    {
        // hero is the candidate and unit the occupant it would replace, null for an empty slot;
        // showTip only controls whether rejections display a tip.
        if (hero == null)
        {
            return false;
        }

        if (this.CurrentFormation == null)
        {
            return false;
        }

        if (hero.ActiveHero)
        {
            if (showTip)
            {
                UITipManager.Instance().ShowTip(1504);
            }
            return false;
        }
        if (unit == null)
        {
            // E.g. CommandMax 100 and teamCommand 90 reject a hero of Command 15 for an empty
            // slot, since 105 exceeds 100.
            if (CPlayerDataManger.instance.CommandMax < this.teamCommand + hero.Command)
            {
                if (showTip)
                {
                    UITipManager.Instance().ShowTip(1200);
                }
                return false;
            }
        }
        else
        {
            // Replacing a unit with the same hero returns false without a tip.
            if (unit.onlyID == hero.onlyID)
            {
                return false;
            }
            // The outgoing unit's command is freed first; e.g. 90 - 20 + 25 = 95 fits within 100,
            // while that hero on an empty slot would need 115.
            if (CPlayerDataManger.instance.CommandMax < this.teamCommand - unit.Command + hero.Command)
            {
                if (showTip)
                {
                    UITipManager.Instance().ShowTip(1200);
                }
                return false;
            }
            else
            {
                // Returns early because the duplicate scan below would otherwise match the
                // occupant being replaced.
                if (unit.ResID == hero.ResID)
                {
                    return true;
                }
            }
        }
        foreach (FormationUnit formationUnit in this.CurrentFormation)
        {
            if (formationUnit != null && formationUnit.ResID == hero.ResID) //判断是否把同一个ID的英雄放到阵型队列中
            {
                if (showTip)
                {
                    UITipManager.Instance().ShowTip(37006);
                }
                return false;
            }
        }
        return true;
    }
    #endregion
    #endregion
}
/// <summary>
/// Hero subclass placed in a formation slot, adding positions, active chance ids and the staged
/// stat calculation UpdateFormationsData drives.
/// </summary>
public class FormationUnit : Hero
{
    /// <summary>
    /// Type-2 equipment chance ids active on this unit, rebuilt by ChanceAdd each second step.
    /// </summary>
    public List<int> equipChancesID = new List<int>();
    /// <summary>
    /// Filled by the manager's CountFormationUnitChance with this unit's active type-1 chance ids.
    /// </summary>
    public List<int> heroChancesID = new List<int>();

    /// <summary>
    /// Slot 0 to 4; also the row used in the real and temporary equip tables.
    /// </summary>
    public int teamPos;

    /// <summary>
    /// Taken from fb_index and updated after a successful save of formation_id 2.
    /// </summary>
    public int battlePos;

    /// <summary>
    /// True only for units from the simulation constructor; makes Equips use the temporary table.
    /// </summary>
    private bool simulate;

    public FormationUnit() { }

    /// <summary>
    /// 构造阵型英雄的模拟 build formation from data
    /// </summary>
    public FormationUnit(int pos,int templateId,int level,int qualityId, List<int> equipTemplateIDs,List<int> equipLevs)
    {
        try
        {
            // A throwaway Hero built from a proto with recruit id 0 supplies the template-derived
            // fields copied below.
            Hero t = new Hero(new HeroEraProto.Hero(){recruit_id = 0, template_id = templateId, exp = 0, header_skill = 0, lock_flag = false, final_skill_flag = false, level = level, quality = qualityId});
            this.simulate = true;
            this.teamPos = pos;
            this.templateID = t.templateID; //references template
            this.count = t.count;
            this.name = t.name;
            this.icon = t.icon;
            this.desID = t.desID;
            this.qualityID = t.qualityID;
            this.qualityType = t.qualityType;
            this.goodsType = t.goodsType;
            this.baseHero = t.baseHero;
            this.finalSkillActive = t.finalSkillActive;
            this.headerSkill = t.headerSkill;
            this.lev = t.lev;
            this.exp = t.exp;
            this.locked = t.locked;
            // The shared temporary row for this position is cleared first so equips from an
            // earlier simulation there do not carry over.
            FormationDataManager.instance.ResetTempEquipsByUnitPos(this.teamPos);
            for (int i = 0; i < equipTemplateIDs.Count; i++)
            {
                Equip e = Equip.SimulateEquip(equipTemplateIDs[i], equipLevs[i]);
                // Equip type 1 to 3 maps to temporary slots 0 to 2; equipLevs needs at least as
                // many entries as equipTemplateIDs, otherwise the exception is only logged and the
                // unit stays partly built.
                FormationDataManager.instance.SetTempEquipsByUnitPos(this.teamPos, (int)e.type - 1, e);
            }
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// build formation from data
    /// </summary>
    /// <param name="data"></param>
    public FormationUnit(HeroEraProto.FormationUnit data)
    {
        try
        {
            this.simulate = false;
            UpdateUnit(data);
            
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }

    public void SetHero(long onlyID)
    {
        // Copies template-derived fields from the owned hero with this recruit id; if none is
        // found the unit keeps its previous fields, and onlyID is not changed here.
        Hero hero = HeroDataManager.instance.GetHero(onlyID);
        if (hero == null)
        {
            return;
        }
        this.ID = hero.ID;
        this.templateID = hero.templateID; //references template
        this.count = hero.count;
        this.name = hero.name;
        this.icon = hero.icon;
        this.desID = hero.desID;
        this.qualityID = hero.qualityID;
        this.qualityType = hero.qualityType;
        this.goodsType = hero.goodsType;
        this.finalSkillActive = hero.finalSkillActive;
        this.baseHero = hero.baseHero;
        this.headerSkill = hero.headerSkill;
        this.lev = hero.lev;
        this.exp = hero.exp;
        this.locked = hero.locked;
    }

    public AttributeAdd Attribute
    {
        get { return this.attribute; }
    }

    public Equip[] Equips
    {
        // Resolved on every read, so a non-simulated unit reads another formation's row whenever
        // currentType changes.
        get
        {
            if (this.simulate)
            {
                return FormationDataManager.instance.GetTempEquipsByUnitPos(this.teamPos);
            }
            return FormationDataManager.instance.GetEquipsByUnitPos(this.teamPos);
        }
    }

    /// <summary>
    /// 更新阵型 update unit data on refresh
    /// </summary>
    /// <param name="data"></param>
    public void UpdateUnit(HeroEraProto.FormationUnit data)
    {
        try
        {
            // A null proto leaves the unit unchanged; onlyID is set before SetHero because SetHero
            // looks the hero up by it.
            if (data == null) return;
            this.onlyID = data.hero_recruit_id; //hero_recruit_id references Hero.onlyID
            this.teamPos = data.team_index;
            this.battlePos = data.fb_index;
            SetHero(this.onlyID);
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// 增加英雄基础属性和天赋技能属性
    /// </summary>
    public void CountFirstStep()
    {
        // Must run before the formation-wide bonuses, since HeroBaseAdd resets the accumulator and
        // would discard them.
        HeroBaseAdd();
        PassiveSkillAdd();
    }

    private void HeroBaseAdd()
    {
        this.hp = GetBaseHp();
        this.phyAttack = GetBasePhyAttack();
        this.phyDefence = GetBasePhyDefence();
        this.magAttack = GetBaseMagAttack();
        this.magDefence = GetBaseMagDefence();
        // The accumulator is reset before seeding so bonuses from a previous recalculation do not
        // stack.
        this.attribute.Reset();
        this.attribute.hit = this.baseHero.hit;
        this.attribute.dodge = this.baseHero.dodge;
        this.attribute.bash = this.baseHero.bash;
        this.attribute.deBash = this.baseHero.deBash;
        this.attribute.parry = this.baseHero.parry;
        this.attribute.deparry = this.baseHero.deparry;
        this.attribute.bashDamage = this.baseHero.bashDamage;
        this.attribute.bashTreatment = this.baseHero.bashTreatment;
        this.attribute.parryDamage = this.baseHero.parryDamage;
    }

    private void PassiveSkillAdd()
    {
        BuffConfig buffConfig = BuffHelper.GetSkillBuff(this.PassiveSkill);
        if (buffConfig != null)
        {
            this.attribute.Add(buffConfig.effectID, buffConfig.effectValue);
        }
    }

    /// <summary>
    /// 增加英雄装备属性
    /// </summary>
    public void CountSecondStep()
    {
        NobilityAdd();
        EquipAdd(this.Equips);
        ChanceAdd(this.Equips);
    }

    private void NobilityAdd()
    {
        // The same nobility effects go to every unit; a null map adds nothing.
        Dictionary<HeroEraProto.BuffEffectType, int> effects = MonoSingleton<NobilityData>.instance.GetEffect();
        if (effects == null)
        { 
            return;
        }
        foreach (var ef in effects)
        {
            this.attribute.Add((int)ef.Key, (int)ef.Value);
        }
    }

    private void EquipAdd(Equip[] equips)
    {
        foreach (Equip equip in equips)
        {
            if (equip != null)
            {
                // Flat equip stats go into the accumulator rather than base stats, so
                // CountLastStep applies the percent multipliers to them; each gem id above 0 adds
                // GetGemEffect's first two values through attribute.Add.
                this.attribute.hp += equip.life;
                this.attribute.phyAttack += equip.phyAttack;
                this.attribute.phyDefence += equip.phyDefence;
                this.attribute.magAttack += equip.magAttack;
                this.attribute.magDefence += equip.magDefence;
                foreach (int gem in equip.Gems)
                {
                    if (gem > 0)
                    {
                        int[] ef = Gem.GetGemEffect(gem);
                        this.attribute.Add(ef[0], ef[1]);
                    }
                }
            }
        }
    }

    private void ChanceAdd(Equip[] equips)
    {
        // Type-2 chances are equipment sets: the HeroID column lists equip template ids, and the
        // chance activates when each is found among this unit's equips; e.g. needing [3001, 3002]
        // with both worn gives two matches of two. Missing rows and other types are skipped.
        equipChancesID.Clear();
        foreach (int chanceID in this.baseHero.chanceArray)
        {
            Property pro = Config.instance.GetRow(Config.Table.HeroChance, chanceID);
            if (pro == null)
            {
                continue;
            }
            int type = pro.GetProperty<int>(PID.Type);
            if (type == 2)
            {
                int[] needEquipIDs = pro.GetProperty<int[]>(PID.HeroID);
                if (needEquipIDs == null)
                {
                    continue;
                }
                int matchedCount = 0;
                for (int i = 0; i < needEquipIDs.Length; i++)
                {
                    foreach (var equip in equips)
                    {
                        if (equip != null && equip.templateID == needEquipIDs[i])
                        {
                            matchedCount++;
                            break;
                        }
                    }
                }
                if (matchedCount == needEquipIDs.Length)
                {
                    equipChancesID.Add(chanceID);
                    int[] effectIDs = pro.GetProperty<int[]>(PID.EffectID);
                    int[] effectVals = pro.GetProperty<int[]>(PID.EffectValue);
                    if (effectIDs == null || effectVals == null || effectIDs.Length != effectVals.Length)
                    {
                        return;
                    }
                    for (int i = 0; i < effectIDs.Length; i++)
                    {
                        this.attribute.Add(effectIDs[i], effectVals[i]);
                    }
                }
            }
        }
    }


    /// <summary>
    /// 计算最终英雄属性 count the total attribute of a hero finally
    /// </summary>
    public void CountLastStep()
    {
        // Each final stat is (base + flat bonus) times its percent multiplier, truncated; e.g.
        // base hp 800, flat 200 and hpPercent 1.1 give 1100.
        this.hp = (int)((this.hp + this.attribute.hp) * this.attribute.hpPercent);
        this.phyAttack = (int)((this.phyAttack + this.attribute.phyAttack) * this.attribute.phyAttackPercent);
        this.phyDefence = (int)((this.phyDefence + this.attribute.phyDefence) * this.attribute.phyDefencePercent);
        this.magAttack = (int)((this.magAttack + this.attribute.magAttack) * this.attribute.magAttackPercent);
        this.magDefence = (int)((this.magDefence + this.attribute.magDefence) * this.attribute.magDefencePercent);
        // Attacks count fully, defences by 0.5 and hp by 0.11; e.g. attacks 200 and 100, defences
        // 100 and 60 and hp 1000 give about 200 + 100 + 50 + 30 + 110 = 490 before truncation.
        double p = this.phyAttack + this.magAttack + this.phyDefence * 0.5f + this.magDefence * 0.5f + this.hp * 0.11f;
        double ratio = 1.0f;
        this.power = (int)(p * ratio);
    }

}
