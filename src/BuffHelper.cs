/*
 * Builds a lazily filled cache of buff settings from the Buff config table and serves lookups from
 * a buff or skill ID to its settings, effect info or effect description. The cache fills on the
 * first read of BuffConfig, and every lookup goes through it. GetSkillBuff first maps a skill to
 * its buff ID through the Skill table.
 */
using System.Collections.Generic;
using HeroEraProto;

/// <summary>
/// buff辅助
/// </summary>
public static class BuffHelper
{
    /// <summary>
    /// buff效果状态
    /// </summary>
    static readonly Dictionary<int, bool> EffectDefines = new Dictionary<int, bool>()
    {
        { 2, true },{ 4, true },{ 6, true },{ 8, true },
        { 10, true },{ 11, true },{ 12, true },{ 13, true },
        { 14, true },{ 15, true },{ 16, true },{ 17, true },
        { 18, true },{ 19, true },{ 20, true },{ 21, true },
        { 22, true },{ 23, true },{ 24, true },{ 25, true },

        { 52, true },{ 54, true },{ 56, true },{ 58, true },
        { 60, true },{ 61, true },{ 62, true },{ 63, true },
        { 64, true },{ 65, true },{ 66, true },{ 67, true },
        { 68, true },{ 69, true },{ 70, true },{ 71, true },
        { 72, true },{ 73, true },{ 74, true },{ 75, true },
        { 76, true },{ 77, true },{ 78, true },
        { 84, true },{ 86, true },

        { 1, false },{ 3, false },{ 5, false },{ 7, false },{ 9, false },
        { 51, false },{ 53, false },{ 55, false },{ 57, false },{ 59, false },
        { 82, false },{ 83, false },{ 85, false },
    };

    static readonly Dictionary<int, BuffConfig> buffConfig = new Dictionary<int, BuffConfig>();

    public static Dictionary<int, BuffConfig> BuffConfig
    {
        get
        {
            // The table is loaded only while the cache is empty, so the first read pays for the
            // whole load and later reads return the same dictionary.
            if (buffConfig.Count < 1)
            {
                var configs = Config.Instance.GetTable(Config.Table.Buff);
                foreach (var item in configs.Values)
                {
                    BuffConfig buff = new BuffConfig();
                    buff.effectTime = item.GetProperty<int>(PID.Time, 0);
                    // A stored time of 0 or less becomes -1: 0 and -5 both give -1, while 8 stays
                    // 8.
                    buff.effectTime = buff.effectTime <= 0 ? -1 : buff.effectTime; // 必须使用正数
                    buff.effectID = item.GetProperty<int>(PID.Effect, 0);
                    buff.effectValue = item.GetProperty<int>(PID.EffectParam, 0);
                    buff.magic = item.GetProperty<string>(PID.Magic, string.Empty);
                    buff.magicTextID = item.GetProperty<int>(PID.MagicTextID, 0);
                    buff.bindName = item.GetProperty<string>(PID.Bone, string.Empty);
                    bool isHatred;
                    // For an effect ID missing from EffectDefines, TryGetValue leaves isHatred
                    // false, and EffectInfo gets false for its found argument.
                    bool find = EffectDefines.TryGetValue(buff.effectID, out isHatred);
                    buff.Effect = new EffectInfo(find, buff.effectValue, isHatred);
                    // Dictionary.Add throws on a repeated key, so each Buff row needs a distinct
                    // PID.ID.
                    buffConfig.Add(item.GetProperty<int>(PID.ID), buff);
                }
            }
            return buffConfig;
        }
    }

    public static BuffConfig GetBuff(int buffID)
    {
        BuffConfig config;
        if (BuffConfig.TryGetValue(buffID, out config))
        {
            return config;
        }
        return null;
    }

    public static BuffConfig GetSkillBuff(int skillID)
    {
        // A skill without a buff column yields -1, which GetBuff turns into null unless a buff is
        // stored under -1.
        int buffID = Config.instance.GetColumn<int>(Config.Table.Skill, skillID, PID.Buff, -1);
        return GetBuff(buffID);
    }

    public static EffectInfo GetEffect(int buffID)
    {
        BuffConfig config = GetBuff(buffID);
        // Returns null both for an unknown buff ID and for a buff whose effect reports IsInvalid,
        // so callers handle one no-effect case.
        if (config != null && !config.Effect.IsInvalid)
        {
            return config.Effect;
        }
        return null;
    }

    public static string GetEffectDesc(int skill)
    {
        BuffConfig buff = GetSkillBuff(skill);
        if (buff == null || buff.Effect == null)
        {
            return string.Empty;
        }
        return buff.Effect.GetValueString();
    }
}
