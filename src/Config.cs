using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's config tables and texts. Each table ships as the text asset "Config/&lt;Table&gt;": tab
/// separated, a header row naming the PID columns, the int ID first, one row a line ('#' lines are
/// comments). A table loads at its first use and again at Init; texts ("Config/Language", ID and
/// Text), the random name parts ("Config/RandomName") and the banned words ("Config/IllegalWords")
/// load at first use, as the login screen needs them before Init runs.
/// </summary>
public class Config
{
    public enum Table
    {
        Acti,
        Activities,
        Activity,
        ActivityDunBG,
        ActivityReward,
        AreaScene,
        Arena,
        Arenadaily,
        Beauty,
        BeautyDialog,
        BeautyHarem,
        BeautyHeart,
        Beheaded,
        Buff,
        BuyGold,
        Career,
        Charging,
        Class,
        Collect,
        CollectGuide,
        Conditions,
        Conre,
        Contre,
        Cumre,
        Daily,
        DemondInvest,
        Enemy,
        EquipList,
        EquipPiece,
        EquipTemplate,
        EventTrace,
        Face,
        Fragment,
        Fremu,
        Friend,
        FriendPrompt,
        FriendValue,
        Gem,
        GemInvest,
        Global,
        GodInvest,
        GoddessTalent,
        GoddessTalentCost,
        Godwealth,
        GoodsList,
        Grade,
        Guide,
        HeadIcon,
        HeroAttributes,
        HeroChance,
        HeroEvolution,
        HeroExchange,
        HeroInvest,
        HeroLevel,
        HeroList,
        HeroQuality,
        HeroSoul,
        HeroTemplate,
        HeroWords,
        Invest,
        InviteReward,
        LeaguePrestige,
        LocalBroadcast,
        NPC,
        NPCTeam,
        Notice,
        NoticeWord,
        OnlineReward,
        PVPShop,
        Plot,
        PowerSkillSetting,
        Preview,
        Price,
        Prompt,
        Recharge,
        Requirements,
        Scene,
        SceneResource,
        Sevenday,
        Sign,
        Sinre,
        Skill,
        SkillRange,
        Store,
        Strength,
        StrengthenGoldBase,
        SystemLev,
        Task,
        Time,
        Title,
        VIPPackage,
        VipExp,
        VipPrivileges,
        Xhcz,
        Xhxf,
        ZoneConfig,
        ZoneStarReward,
        // Drop lists named "DropList" + NPC.Drop[0].
        DropList1,
        DropList2,
    }

    private const string kFolder = "Config/";

    // Tables looked up by two keys: the ID column and this column.
    private static readonly Dictionary<Table, PID> kSecondKey = new Dictionary<Table, PID>
    {
        { Table.Price, PID.Times },
        { Table.HeroAttributes, PID.Quality },
    };

    private static Config instance_;

    private readonly Dictionary<Table, Dictionary<int, Property>> tables = new Dictionary<Table, Dictionary<int, Property>>();
    private readonly Dictionary<Table, Dictionary<long, Property>> twoKeyTables = new Dictionary<Table, Dictionary<long, Property>>();
    private readonly HashSet<Table> cleared = new HashSet<Table>();
    private Dictionary<int, string> texts;
    private List<string>[] nameParts;
    private List<string> illegalWords;
    private readonly System.Random random = new System.Random();

    public static Config Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new Config();
            }
            return instance_;
        }
    }

    public static Config instance
    {
        get { return Instance; }
    }

    public static implicit operator bool(Config c)
    {
        return !ReferenceEquals(c, null);
    }

    /// <summary>
    /// Loads every table and the texts afresh (tables cleared since are back), then calls back.
    /// </summary>
    public void Init(Action onDone)
    {
        tables.Clear();
        twoKeyTables.Clear();
        cleared.Clear();
        texts = null;
        foreach (Table t in Enum.GetValues(typeof(Table)))
        {
            Load(t);
        }
        LoadTexts();
        if (onDone != null)
        {
            onDone();
        }
    }

    /// <summary>
    /// The rows by ID, or null when the table has no file or was cleared.
    /// </summary>
    public Dictionary<int, Property> GetTable(Table t)
    {
        Dictionary<int, Property> rows;
        if (!tables.TryGetValue(t, out rows))
        {
            rows = Load(t);
        }
        return rows;
    }

    /// <summary>
    /// Drops the table: GetTable gives null until the next Init.
    /// </summary>
    public void ClearTable(Table t)
    {
        tables[t] = null;
        twoKeyTables.Remove(t);
        cleared.Add(t);
    }

    public Property GetRow(Table t, int id)
    {
        Dictionary<int, Property> rows = GetTable(t);
        Property row;
        if (rows == null || !rows.TryGetValue(id, out row))
        {
            return null;
        }
        return row;
    }

    /// <summary>
    /// The row of a two-key table (Price: price id and purchase ordinal; HeroAttributes: profession
    /// and quality). Past the last second key of an ID the last one holds, as a price ladder ends.
    /// </summary>
    public Property GetRow(Table t, int key1, int key2)
    {
        GetTable(t);
        Dictionary<long, Property> rows;
        if (!twoKeyTables.TryGetValue(t, out rows))
        {
            return null;
        }
        Property row;
        if (rows.TryGetValue(TwoKey(key1, key2), out row))
        {
            return row;
        }
        PID second = kSecondKey[t];
        int best = int.MinValue;
        foreach (var kv in rows)
        {
            if ((int)(kv.Key >> 32) != key1)
            {
                continue;
            }
            int k = kv.Value.GetProperty<int>(second, 0);
            if (k <= key2 && k > best)
            {
                best = k;
                row = kv.Value;
            }
        }
        return row;
    }

    public T GetColumn<T>(Table t, int id, PID pid, T def = default(T))
    {
        Property row = GetRow(t, id);
        return row == null ? def : row.GetProperty<T>(pid, def);
    }

    public T GetColumn<T>(Table t, int key1, int key2, PID pid, T def = default(T))
    {
        Property row = GetRow(t, key1, key2);
        return row == null ? def : row.GetProperty<T>(pid, def);
    }

    /// <summary>
    /// The whole column in row order (rows without the cell are left out), or def without the table.
    /// </summary>
    public List<T> GetColumn<T>(Table t, PID pid, List<T> def = null)
    {
        Dictionary<int, Property> rows = GetTable(t);
        if (rows == null)
        {
            return def;
        }
        var column = new List<T>();
        object v;
        foreach (Property row in rows.Values)
        {
            string s = row.GetProperty<string>(pid, null);
            if (s != null && Property.Parse(s, typeof(T), out v))
            {
                column.Add((T)v);
            }
        }
        return column;
    }

    /// <summary>
    /// The valueField of the first row whose keyField reads as key (compared as text).
    /// </summary>
    public T GetByField<T>(Table t, PID keyField, object key, PID valueField, T def = default(T))
    {
        Dictionary<int, Property> rows = GetTable(t);
        if (rows == null || key == null)
        {
            return def;
        }
        string k = key.ToString();
        foreach (Property row in rows.Values)
        {
            if (row.GetProperty<string>(keyField, null) == k)
            {
                return row.GetProperty<T>(valueField, def);
            }
        }
        return def;
    }

    /// <summary>
    /// The rows whose field equals value, by ID in row order.
    /// </summary>
    public Dictionary<int, Property> Select<T>(Table t, PID field, T value)
    {
        var found = new Dictionary<int, Property>();
        Dictionary<int, Property> rows = GetTable(t);
        if (rows == null)
        {
            return found;
        }
        object v;
        foreach (var kv in rows)
        {
            string s = kv.Value.GetProperty<string>(field, null);
            if (s != null && Property.Parse(s, typeof(T), out v) && EqualityComparer<T>.Default.Equals((T)v, value))
            {
                found.Add(kv.Key, kv.Value);
            }
        }
        return found;
    }

    /// <summary>
    /// Adds the rows whose field equals value to output, in row order.
    /// </summary>
    public void Select<T>(Table t, PID field, T value, List<Property> output)
    {
        output.AddRange(Select<T>(t, field, value).Values);
    }

    public string GetTextById(int id)
    {
        if (texts == null)
        {
            LoadTexts();
        }
        string text;
        return texts.TryGetValue(id, out text) ? text : string.Empty;
    }

    public static string GetLanguageWithArgs(int id, params object[] args)
    {
        return string.Format(Instance.GetTextById(id), args);
    }

    /// <summary>
    /// A skill's quality: the Quality column of its Skill row (White without one).
    /// </summary>
    public static QualityType GetSillQualityTypeByID(int skillId)
    {
        return Property.ToEnum<QualityType>(Instance.GetColumn<int>(Table.Skill, skillId, PID.Quality, (int)QualityType.White), QualityType.White);
    }

    /// <summary>
    /// A role name: one random part of each kind in the RandomName file, joined.
    /// </summary>
    public string GetRandomName()
    {
        if (nameParts == null)
        {
            var parts = new SortedDictionary<int, List<string>>();
            foreach (string[] cells in ReadLines("RandomName"))
            {
                int kind;
                if (cells.Length < 2 || !int.TryParse(cells[0], out kind))
                {
                    continue;
                }
                List<string> list;
                if (!parts.TryGetValue(kind, out list))
                {
                    list = new List<string>();
                    parts.Add(kind, list);
                }
                list.Add(cells[1]);
            }
            nameParts = new List<string>[parts.Count];
            parts.Values.CopyTo(nameParts, 0);
        }
        var name = new StringBuilder();
        foreach (List<string> list in nameParts)
        {
            name.Append(list[random.Next(list.Count)]);
        }
        return name.ToString();
    }

    public bool ContainIllegalString(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        foreach (string word in IllegalWords())
        {
            if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Masks each banned word in text with '*'; true when one was found.
    /// </summary>
    public bool ContainAndReplaceIllegalString(ref string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        bool found = false;
        foreach (string word in IllegalWords())
        {
            int at = text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
            while (at >= 0)
            {
                found = true;
                text = text.Substring(0, at) + new string('*', word.Length) + text.Substring(at + word.Length);
                at = text.IndexOf(word, at + word.Length, StringComparison.OrdinalIgnoreCase);
            }
        }
        return found;
    }

    private List<string> IllegalWords()
    {
        if (illegalWords == null)
        {
            illegalWords = new List<string>();
            foreach (string[] cells in ReadLines("IllegalWords"))
            {
                if (cells[0].Length > 0)
                {
                    illegalWords.Add(cells[0]);
                }
            }
        }
        return illegalWords;
    }

    private void LoadTexts()
    {
        texts = new Dictionary<int, string>();
        foreach (string[] cells in ReadLines("Language"))
        {
            int id;
            if (cells.Length >= 2 && int.TryParse(cells[0], out id))
            {
                texts[id] = cells[1].Replace("\\n", "\n");
            }
        }
    }

    private Dictionary<int, Property> Load(Table t)
    {
        if (cleared.Contains(t))
        {
            return null;
        }
        Dictionary<int, Property> rows = null;
        Dictionary<long, Property> byTwoKeys = null;
        PID second;
        bool twoKeys = kSecondKey.TryGetValue(t, out second);
        PID[] columns = null;
        foreach (string[] cells in ReadLines(t.ToString()))
        {
            if (columns == null)
            {
                columns = new PID[cells.Length];
                for (int i = 0; i < cells.Length; i++)
                {
                    columns[i] = Property.ToEnum<PID>(cells[i], PID.Max);
                    if (columns[i] == PID.Max)
                    {
                        Debug.LogError(string.Format("Config {0}: column {1} is no PID", t, cells[i]));
                    }
                }
                rows = new Dictionary<int, Property>();
                if (twoKeys)
                {
                    byTwoKeys = new Dictionary<long, Property>();
                }
                continue;
            }
            int id;
            if (!int.TryParse(cells[0], out id))
            {
                Debug.LogError(string.Format("Config {0}: row ID {1} is no number", t, cells[0]));
                continue;
            }
            var row = new Property();
            for (int i = 0; i < cells.Length && i < columns.Length; i++)
            {
                if (columns[i] != PID.Max && cells[i].Length > 0)
                {
                    row.Set(columns[i], cells[i].Replace("\\n", "\n"));
                }
            }
            if (twoKeys)
            {
                // Two-key tables are listed by row number; the two keys find a row.
                byTwoKeys[TwoKey(id, row.GetProperty<int>(second, 0))] = row;
                rows[rows.Count + 1] = row;
            }
            else
            {
                rows[id] = row;
            }
        }
        tables[t] = rows;
        if (byTwoKeys != null)
        {
            twoKeyTables[t] = byTwoKeys;
        }
        return rows;
    }

    private static long TwoKey(int key1, int key2)
    {
        return ((long)key1 << 32) | (uint)key2;
    }

    /// <summary>
    /// The tab separated cells of each line of the text asset Config/name, without blank and '#' lines.
    /// </summary>
    private static IEnumerable<string[]> ReadLines(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>(kFolder + name);
        if (asset == null || string.IsNullOrEmpty(asset.text))
        {
            yield break;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            string l = line.TrimEnd('\r');
            if (l.Trim().Length == 0 || l.StartsWith("#"))
            {
                continue;
            }
            yield return l.Split('\t');
        }
    }
}
