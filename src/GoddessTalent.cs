/*
 * Models a talent tree of nodes keyed by open level, each with up to three skill slots, built once
 * from the talent config into the static Instance. Costs are checked against the config row for
 * the target level and against talent points, gold, and diamonds plus talent crystals. The
 * Upgrade, Learn and Reset paths validate a node and then send learn or unlearn requests through
 * BeautyDataManager rather than changing levels locally. Levels change only when server messages
 * reach the handlers below, which route through SetSkill to find the node by skill template, clamp
 * the level and raise an update event.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class GoddessTalent
{
    public const int kMaxSlotCount = 3;
    public const int kTalentOpenLevel = 10;

    /// <summary>
    /// The values double as indexes into Gettors and ExpendTipsID, so their order must match both
    /// arrays; ShowExpendTips returns early on None.
    /// </summary>
    public enum ExpendType { None = -1, TalentPoint, Gold, Diamond, TopLevel }
    delegate int ExpendGettor();
    /// <summary>
    /// One balance reader per expend type, in enum order; the Diamond reader adds talent crystals
    /// to the player's diamonds, so crystals count toward diamond costs.
    /// </summary>
    static readonly ExpendGettor[] Gettors = new ExpendGettor[]{
        () => Instance.TalentPoints,
        () => MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gold,
        () => MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond + Instance.TalentCrystals,
    };
    /// <summary>
    /// Tip text ids shown for a shortfall, indexed by ExpendType, with TopLevel included.
    /// </summary>
    static readonly int[] ExpendTipsID = new int[] {
        37039, 22008, 15008, 13006
    };

    //
    // Configs.
    public static Dictionary<int, Property> config = null;
    public static int GetValue(ExpendType ex)
    {
        return Gettors[(int)ex]();
    }
    /// <summary>
    /// Balance left after paying value; a negative result means the player cannot afford it.
    /// Example: 100 gold minus a cost of 120 gives -20.
    /// </summary>
    public static int MinusExpend(ExpendType ex, int value)
    {
        return GetValue(ex) - value;
    }
    public static void ShowExpendTips(ExpendType t)
    {
        if (t == ExpendType.None) return;
        UITipManager.Instance().ShowTip(ExpendTipsID[(int)t], null, null, null, null, 3f);
    }

    //
    // 验证金币, 钻石, 晶石足够升级至下一级 .
    public static bool VerifyExpend(int openLv, int level, out ExpendType t)
    {
        // level is the level being reached, usually the current level plus one. The checks run in
        // a fixed order and the first shortfall sets t, so a player short on both points and gold
        // is told about points.
        t = ExpendType.None;
        // A missing cost row logs an error and returns false with t still None, so callers show no
        // tip.
        Property prop = Config.instance.GetRow(Config.Table.GoddessTalentCost, level);

        if (prop != null)
        {
            // Needs at least one free talent point overall and, in the next check, at least one
            // point still open to this node's open level.
            if (GoddessTalent.MinusExpend(ExpendType.TalentPoint, 1) < 0)
            {
                t = ExpendType.TalentPoint;
                return false;
            }
            if (Instance.GetRemainTalentPoints(openLv) < 1)
            {
                t = ExpendType.TalentPoint;
                return false;
            }
            // Gold and diamond costs come from the target level's row; a missing column counts as
            // a cost of 0.
            if (GoddessTalent.MinusExpend(ExpendType.Gold, prop.GetProperty<int>(PID.Gold, 0)) < 0)
            {
                t = ExpendType.Gold;
                return false;
            }
            if (GoddessTalent.MinusExpend(ExpendType.Diamond, prop.GetProperty<int>(PID.Diamond, 0)) < 0)
            {
                t = ExpendType.Diamond;
                return false;
            }
            return true;
        }
        else
        {
            Main.LogError("Can't read expends info from config. Table : TalentExpend, Level : {0}", level);
        }
        return false;
    }
    /// <summary>
    /// Returns 0 both for a free level and for a missing row; only the missing row logs.
    /// </summary>
    public static int GetGoldExpend(int level)
    {
        Property prop = Config.instance.GetRow(Config.Table.GoddessTalentCost, level);

        if (prop != null)
        {
            return prop.GetProperty<int>(PID.Gold, 0);
        }
        else
        {
            Main.LogError("Can't read expends info from config. Table : TalentExpend, Level : {0}", level);
        }
        return 0;
    }
    public static int GetDiamondExpend(int level)
    {
        Property prop = Config.instance.GetRow(Config.Table.GoddessTalentCost, level);

        if (prop != null)
        {
            return prop.GetProperty<int>(PID.Diamond, 0);
        }
        else
        {
            Main.LogError("Can't read expends info from config. Table : TalentExpend, Level : {0}", level);
        }
        return 0;
    }
    public static int SumDiamondExpend(int fromLv, int toLv)
    {
        int sum = 0;
        // Inclusive on both ends: fromLv 2 and toLv 4 add the costs of levels 2, 3 and 4, and
        // fromLv greater than toLv returns 0.
        for (var lv = fromLv; lv <= toLv; lv++)
        {
            sum += GetDiamondExpend(lv);
        }
        return sum;
    }

    /// <summary>
    /// 天赋树基础配置器 .
    /// </summary>
    public static Dictionary<int, Property> GetTalentConfig
    {
        get
        {
            // Cached after the first non-null load; a null table is fetched again on the next
            // access.
            if (GoddessTalent.config == null)
            {
                GoddessTalent.config = Config.instance.GetTable(Config.Table.GoddessTalent);
            }
            return GoddessTalent.config;
        }
    }

    #region Instance
    /// <summary>
    /// The tree is built once, during type initialization, from whatever the talent config holds at
    /// that moment; nothing rebuilds talents afterwards.
    /// </summary>
    public static readonly GoddessTalent Instance = new GoddessTalent();
    #endregion

    /// <summary>
    /// Nodes keyed by open level, with one node for each distinct OpenLevel found in the config.
    /// </summary>
    private readonly Dictionary<int, TalentNode> talents = new Dictionary<int, TalentNode>();
    private GoddessTalent()
    {
        if (GetTalentConfig != null)
        {
            foreach (var prop in GetTalentConfig.Values)
            {
                int openLevel = prop.GetProperty<int>(PID.OpenLevel, 0);
                int config_id = prop.GetProperty<int>(PID.ID, 0);

                // Rows with a non-positive open level or id are skipped. Rows that share an open
                // level land in the same node, each in the slot named by its Index column.
                if (openLevel <= 0 || config_id <= 0)
                {
                    Main.LogError("Invalid GoddessTalent Config. ID = {0}", prop.GetProperty<int>(PID.ID, 0));
                    continue;
                }

                var node = GetNode(openLevel);

                if (node == null)
                {
                    node = new TalentNode();
                    // OpenLevel is set before AddSkill so that each added skill copies it; the
                    // setter also pushes it to any skills already present.
                    node.OpenLevel = prop.GetProperty<int>(PID.OpenLevel, -1);
                    talents.Add(openLevel, node);
                }

                node.AddSkill(prop);
            }
        }
        else
        {
            Main.LogError("Fail to Get Talent Config.");
        }
    }

    public int TalentPoints
    {
        get
        {
            // Free points overall: one per harem level from kTalentOpenLevel on, minus all talent
            // levels spent, plus 4 at max harem level. Example: harem level 12 with 1 level spent
            // gives 12 - 1 - 10 + 1 = 2; harem level 9 with nothing spent gives 0.
            int idx = MonoSingleton<BeautyDataManager>.instance.HaremLevel - SumTalentLevels - kTalentOpenLevel + 1;
            if (MonoSingleton<BeautyDataManager>.instance.HaremLevel >= BeautyDataManager.GetMaxHaremLevel())
            {
                idx += 4;
            }
            return idx;
        }
    }
    /// <summary>
    /// How many learning point will be given at this level .
    /// </summary>
    /// <param name="openLevel"> This level is opened. </param>
    public int GetRemainTalentPoints(int openLevel)
    {
        int maxSector = BeautyDataManager.GetMaxHaremLevel();

        var node = GetNode(openLevel);

        // An unknown open level logs and reports 0, which makes VerifyExpend fail with a
        // talent-point reason.
        if (node == null)
        {
            Main.LogError("Fail to get node. Open level : {0}", openLevel);
            return 0;
        }

        // Per-node cap: one point at its open level plus one per harem level above it, up to 5 in
        // all, plus 4 for the last node once max harem level is reached; the node's current level
        // is then subtracted. Example: harem 12, open level 10 and node level 1 give min(2, 4) + 1
        // - 1 = 2; harem 8 gives min(-2, 4) + 1 = -1, which is clamped to 0 before the
        // subtraction.
        int value = Mathf.Min(MonoSingleton<BeautyDataManager>.instance.HaremLevel - openLevel, 4) + 1;
        value += openLevel == maxSector && MonoSingleton<BeautyDataManager>.instance.HaremLevel >= maxSector ? 
                 4
               : 0;

        return Math.Max(value, 0) - node.Level;
    }
    /// <summary>
    /// Set only from server messages and counted into the Diamond balance by Gettors.
    /// </summary>
    public int TalentCrystals { get; private set; }
    public void OnTalentMsgReceive(HeroEraProto.SendBeautyInfoToC cmm)
    {
        // Unlocking runs first so that, when SetSkill raises update events, node.Level (0 for
        // unopened nodes) already reflects the new skill levels.
        OnGoddessUpgraded();
        this.TalentCrystals = cmm.skillmoney;
        foreach (var skillInfo in cmm.skillinfo) SetSkill(skillInfo.skill_id, skillInfo.skill_lev);
    }

    public void OnGoddessLearned(HeroEraProto.LearnTianfuToC comm)
    {
        TalentCrystals = comm.skillmoney;
        SetSkill(comm.skill_id, comm.skill_lev);
    }
    public void OnGoddessUnlearned(HeroEraProto.ResLearnTianfuToC comm)
    {
        TalentCrystals = comm.skill_money;
        // Unlearning is applied as level 0 on the returned template.
        SetSkill(comm.skill_id, 0);
    }

    public void OnGoddessAdvanced(HeroEraProto.BeautyJinjieToC comm)
    {
        Main.Log("TODO Goddess Advanced");
    }

    public void OnGoddessUpgraded()
    {
        // Each node unlocks at most once: opened nodes are skipped, so the unlock event fires only
        // on the first pass where harem level reaches OpenLevel.
        ForEach(t => {
            if (t.HasTalentOpened) return;
            if (!t.CanOpen) return;
            this.OnUnlock(t);
        });
    }

    void OnUnlock(TalentNode t)
    {
        t.HasTalentOpened = true;
        CSystemEventManager.Invoke(ESystemEventType.GODDESS_TALENT_UNLOCK, t);
    }
    void OnNodeUpdated(TalentNode t)
    {
        CSystemEventManager.Invoke(ESystemEventType.GODDESS_TALENT_UPDATE, t);
    }

    public void Upgrade(int openLv)
    {
        var node = GetNode(openLv);

        // Upgrade and Learn need an opened node; Reset below only needs the node to exist.
        if (node == null || !node.HasTalentOpened)
        {
            Main.LogError("Invalid talent node. OpenLv = {0}, node = {1}", openLv, node);
            return;
        }

        // No level changes here: the node checks costs and sends a request, and the new level
        // arrives later in a server message.
        node.Upgrade();
    }
    public void Learn(int openLv, int slot)
    {
        var node = GetNode(openLv);

        if (node == null || !node.HasTalentOpened)
        {
            Main.LogError("Invalid talent node. OpenLv = {0}, node = {1}", openLv, node);
            return;
        }

        node.Learn(slot);
    }
    public void Reset(int openLv)
    {
        var node = GetNode(openLv);

        if (node == null)
        {
			Main.LogError("Invalid talent node.");
            return;
		}

        node.Reset();
    }

    public int SumTalentLevels
    {
        get
        {
            int sum = 0;
            // Adds every node's current level, which is 0 for unopened nodes; TalentPoints
            // subtracts this sum.
            ForEach(t => sum += t.Level);
            return sum;
        }
    }

    public int GetNoLearning()
    {
        int noLearning = 0;
        this.ForEach(node => {
            // Counts opened nodes that still have no learned skill.
            if (node.HasTalentOpened && !node.HasLearned) noLearning += 1;
        });
        return noLearning;
    }

    public void ForEach(Action<TalentNode> action)
    {
        if (action == null) return;
        // Visits nodes in dictionary order, which is not guaranteed to follow open level.
        foreach (var node in talents.Values) action(node);
    }
    public TalentNode ForEach(Predicate<TalentNode> action)
    {
        if (action == null) return null;
        // Returns the first node the predicate accepts, or null if none does.
        foreach (var node in talents.Values) if (action(node)) return node;
        return null;
    }

    /// <summary>
    /// One slot's skill, with one config per level: Level 0 means unlearned, and Levels 1 to
    /// MaxLevel read properties[Level - 1].
    /// </summary>
    public class TalentSkill
    {
        public TalentSkill(int[] skillIDs)
        {
            Level = 0;
            MaxLevel = skillIDs.Length;

            // Entries whose skill id is missing from the Skill table stay null.
            properties = new Property[MaxLevel];

            if (MaxLevel == 0) {
                Main.LogError("Invalid talent skills array.");
                return;
            }

            var skillConfig = Config.instance.GetTable(Config.Table.Skill);

            for (int i = 0; i < MaxLevel; i ++)
            {
                int config_id = skillIDs[i];
                Property prop;
                if (skillConfig.TryGetValue(config_id, out prop))
                {
                    properties[i] = prop;
                }
                else
                {
                    Main.LogError("Missing talent skill config. SkillID : {0}", config_id);
                }
            }
        }

        public bool HasLearned
        {
            get { return Level > 0 && Level <= MaxLevel; }
        }
        public bool IsMaxLevel
        {
            get { return Level == MaxLevel; }
        }
        public int MaxLevel { get; private set; }
        int level;
        public int Level
        {
            get { return level; }
            set
            {
                // Values are clamped into [0, MaxLevel] and logged; for example, setting 5 on a
                // 3-level skill stores 3.
                level = value;
                if (level < 0) {
                    level = 0;
                    Main.LogError("Error : Invalid Level.");
                }
                if (level > MaxLevel) {
                    level = MaxLevel;
                    Main.LogError("Error : Invalid Level.");
                }
            }
        }
        public bool CanUpgrade(out ExpendType reason)
        {
            // Checks the costs of the next level, Level + 1, against this skill's node.
            return GoddessTalent.VerifyExpend(this.OpenLevel, this.Level + 1, out reason);
        }
        /// <summary>
        /// True only for a learned skill that is below its top level.
        /// </summary>
        public bool VerifyLevelUpgrade { get { return Level > 0 && Level < MaxLevel; } }// ... by skill level
        public bool CanLearn(out ExpendType reason)
        {
            // reason stays None when the skill is already learned, because the VerifyExpend call
            // is then skipped, so no tip appears.
            reason = ExpendType.None;
            // 还没有学习，并且skillpoint足够
            return this.Level == 0 && this.Level < MaxLevel && GoddessTalent.VerifyExpend(this.OpenLevel, this.Level + 1, out reason);
        }
        public Property GetProperty()
        {
            // An unlearned skill reports its first level's config, so it can be previewed.
            if (Level == 0) return DefaultProperty;
            else if (Level > 0 && Level <= MaxLevel) return properties[Level - 1];
            return null;
        }
        public Property DefaultProperty { get { return properties[0]; } }
        public bool IsSkillTemplate(int skill)
        {
            if (DefaultProperty == null) return false;
            return this.SkillTemplate == skill;
        }

        // send online msg to server.
        public void Upgrade()
        {
            // Learning and upgrading send the same request; it carries only the template, not a
            // level.
            if (this.SkillTemplate > 0)
            {
                MonoSingleton<BeautyDataManager>.instance.OnSendGoddessLearn(this.SkillTemplate);
            }
            else
            {
                Main.LogError("Fail to send message that learn the talent of goddess. Skill ID is invalid : {0}", this.SkillTemplate);
            }
        }
        public void Learn()
        {
            Upgrade();
        }
        public void Reset()
        {
            if (this.SkillTemplate > 0)
            {
                MonoSingleton<BeautyDataManager>.instance.OnSendGoddessUnlearn(this.SkillTemplate);
            }
            else
            {
                Main.LogError("Fail to send message that learn the talent of goddess. Skill ID is invalid : {0}", this.SkillTemplate);
            }
        }

        private readonly Property[] properties;
        /// <summary>
        /// -1 marks the template as not yet computed.
        /// </summary>
        private int skillTemplate = -1;

        public int SkillTemplate
        {
            get
            {
                // The template is the first level's config id divided by kTalentOpenLevel with
                // integer division, cached after the first read; a config id of 4021 would give
                // 402. SetSkill and the server messages locate skills by this number.
                if (skillTemplate == -1)
                {
                    skillTemplate = DefaultProperty.GetProperty<int>(PID.ID, 0) / GoddessTalent.kTalentOpenLevel;
                }
                return this.skillTemplate;
            }
        }
        /// <summary>
        /// Copied from the node in AddSkill and by TalentNode.OpenLevel's setter; VerifyExpend uses
        /// it to find the node.
        /// </summary>
        public int OpenLevel { get; set; }
    }
    /// <summary>
    /// A tree tier unlocked at OpenLevel, holding up to kMaxSlotCount skills; its level is the
    /// level of the first learned skill found.
    /// </summary>
    public class TalentNode
    {
        public TalentNode()
        {
            HasTalentOpened = false;
            Skills = new TalentSkill[kMaxSlotCount];
        }

        /// <summary>
        /// Config slot indexes are 1-based, and Skills stores slot n at index n - 1.
        /// </summary>
        const int kMinSlotIndex = 1;
        const int kMaxSlotIndex = 3; // 0 ~ kMaxSlotCount = 1 ~ 3

        public bool AddSkill(Property property)
        {
            // Skill holds one skill id per level and Index names the slot; a later row with the
            // same Index replaces the earlier skill.
            int[] skills = property.GetProperty<int[]>(PID.Skill, new int[0]);

            if (skills.Length == 0) {
                Main.LogError("Empty skills array. Config ID : {0}", property.GetProperty<int>(PID.ID, 0));
                return false;
            }

            int index = property.GetProperty<int>(PID.Index, 0);
            if (index < kMinSlotIndex || index > kMaxSlotIndex) {
                Main.LogError("Invalid skills index. slot => [{0}, {1}]. Config ID : {2}", 
                    kMinSlotIndex, kMaxSlotIndex, property.GetProperty<int>(PID.ID, 0));
                return false;
            }

            Skills[index - kMinSlotIndex] = new TalentSkill(skills);
            Skills[index - kMinSlotIndex].OpenLevel = this.OpenLevel;

            return true;
        }

        public TalentSkill ForEachLearnedSkill(Predicate<TalentSkill> optional = null)
        {
            // Returns the first learned skill that passes the optional filter; a filter that
            // always returns false makes it visit every learned skill.
            if (optional == null) return ForEachValid(skill => skill.HasLearned);
            return ForEachValid(skill => skill.HasLearned && optional(skill));
        }

        public TalentSkill GetSkillByTemplate(int skillTemplate)
        {
            return ForEachValid(skill => skill.IsSkillTemplate(skillTemplate));
        }

        public TalentSkill ForEachValid(Predicate<TalentSkill> predicate)
        {
            if (predicate == null) return null;
            // Empty slots are skipped.
            foreach (var skill in Skills) if (skill != null && predicate(skill)) return skill;
            return null;
        }

        public void ForEach(Action<TalentSkill> action)
        {
            // Unlike ForEachValid, this also passes null slots to action.
            foreach (var skill in Skills) action(skill);
        }

        public void LaunchIfValid(Predicate<TalentSkill> optional, Action<TalentSkill> action)
        {
            var skill = ForEachLearnedSkill(optional);
            if (skill != null) action(skill);
        }

        public bool HasLearned
        {
            get { return Level > 0; }
        }

        public void Learn(int slot)
        {
            // slot 从 1 开始 . by config.
            if (slot < kMinSlotIndex || slot > kMaxSlotCount)
            {
                Main.LogError("Array bound. Slot must be [{0}, {1}]", kMinSlotIndex, kMaxSlotIndex);
                return;
            }

            // For an empty slot or an already learned skill, reason stays None and ShowExpendTips
            // ignores it, so no tip appears.
            ExpendType reason = ExpendType.None;

            var skill = Skills[slot - kMinSlotIndex];
            if (skill != null && skill.CanLearn(out reason))
            {
                skill.Learn();
            }
            else
            {
                GoddessTalent.ShowExpendTips(reason);
            }
        }
        public void Upgrade()
        {
            ExpendType reason = ExpendType.None;
            // The filter runs only on learned skills and returns false on every failure, so the
            // action runs for the first learned skill that can afford its next level. Failures
            // show a shortfall tip, or the top-level tip once Level reaches the node's MaxLevel.
            LaunchIfValid(
                skill =>
                {
                    if (skill.VerifyLevelUpgrade)
                    {
                        if (skill.CanUpgrade(out reason)) return true;
                        GoddessTalent.ShowExpendTips(reason);
                    }
                    else if (skill.Level >= MaxLevel)
                    {
                        GoddessTalent.ShowExpendTips(ExpendType.TopLevel);
                    }
                    return false;
                },
                skill => skill.Upgrade()
            );
        }
        public void Reset()
        {
            // Sends an unlearn request for the first learned skill; nothing happens if no skill is
            // learned.
            LaunchIfValid(skill => skill.Level > 0, skill => skill.Reset());
        }

        public int OpenLevel
        {
            get { return openLevel; } 
            set
            {
                openLevel = value;
                // Keeps each slot's OpenLevel in step with the node.
                foreach (var skill in Skills) if (skill != null) skill.OpenLevel = openLevel;
            }
        }

        public int Level {
            get
            {
                // An unopened node counts as level 0 even if a skill has a level; otherwise it
                // reports the first learned skill's level, or 0 if none is learned.
                if (!HasTalentOpened) return 0;
                int lv = 0;
                LaunchIfValid(null, skill => lv = skill.Level);
                return lv;
            }
        }
        public int MaxLevel
        {
            get
            {
                int maxLv = 0;
                // 0 when nothing is learned.
                LaunchIfValid(null, skill => maxLv = skill.MaxLevel);
                return maxLv;
            }
        }
        public bool IsMaxLevel
        {
            get 
            {
                bool isMax = false;
                // False when nothing is learned.
                LaunchIfValid(null, skill => isMax = skill.Level ==  skill.MaxLevel);
                return isMax;
            }
        }
        public bool HasTalentOpened { get; set; }
        public bool CanOpen
        {
            get
            {
                // Compared with HaremLevel; OnGoddessUpgraded uses this check to unlock nodes.
                return MonoSingleton<BeautyDataManager>.instance.HaremLevel >= OpenLevel;
            }
        }
        private int openLevel;
        public readonly TalentSkill[] Skills;
    }

    public List<TalentNode> GetOpenedNodes()
    {
        List<TalentNode> nl = new List<TalentNode>();
        ForEach(node => {
            if (node.HasTalentOpened) nl.Add(node);
        });
        return nl;
    }

    public IEnumerable<TalentSkill> GetLearnedSkills()
    {
        List<TalentSkill> skills = new List<TalentSkill>();
        // The filter adds each learned skill and returns false, so ForEachLearnedSkill keeps
        // searching and every learned skill in every node is collected.
        ForEach(node => {
            // There must be only one learned skill in a talent node. by Game Design.
            node.ForEachLearnedSkill(
                skill => { skills.Add(skill); skill.DefaultProperty.GetProperty<int>(PID.ID, 0); return false; }
            );
        });
        // Sorted by OpenLevel so the result does not depend on dictionary enumeration order.
        return skills.OrderBy(sk2 => sk2.OpenLevel);
    }

    #region Private
    void SetSkill(int skillTemplate, int lv)
    {
        // An unknown template finds no node, and the message is then ignored without logging.
        var node = GetNodeBySkill(skillTemplate);
        if (node != null)
        {
            var skill = node.GetSkillByTemplate(skillTemplate);
            if (skill == null)
            {
                Main.LogError("Fail to get skill by template ID : {0}", skillTemplate);
                return;
            }
            // Goes through the clamping Level setter, then raises GODDESS_TALENT_UPDATE for the
            // node.
            skill.Level = lv;
            OnNodeUpdated(node);
        }
    }
    #endregion

    #region Access
    public TalentNode GetNodeBySkill(int skillTemplate)
    {
        // Returns the first node with a slot matching the template; if two nodes shared a
        // template, the first in dictionary order would win.
        return ForEach(node => node.GetSkillByTemplate(skillTemplate) != null);
    }
    public TalentNode GetNode(int openLv)
    {
        TalentNode node = null;
        if (talents.TryGetValue(openLv, out node)) return node;
        return null;
    }
    #endregion
}
