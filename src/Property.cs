using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One row of a config table, or a runtime property bag. Table cells are kept as the text of the
/// file and converted to the type the caller asks for: int, float, string, int[] ("a;b;c"),
/// List&lt;int[]&gt; ("a,b;c,d") or an enum (member name or number). A missing or unreadable cell gives
/// the caller's default.
/// </summary>
public class Property
{
    private readonly Dictionary<PID, object> values = new Dictionary<PID, object>();

    internal void Set(PID id, object value)
    {
        values[id] = value;
    }

    public T GetProperty<T>(PID id, T def = default(T))
    {
        object v;
        if (!values.TryGetValue(id, out v) || v == null)
        {
            return def;
        }
        if (v is T)
        {
            return (T)v;
        }
        string s = v as string;
        if (s == null)
        {
            try
            {
                return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return def;
            }
        }
        object r;
        return Parse(s, typeof(T), out r) ? (T)r : def;
    }

    public E GetEnumProperty<E>(PID id, E def) where E : struct
    {
        object v;
        if (!values.TryGetValue(id, out v) || v == null)
        {
            return def;
        }
        if (v is E)
        {
            return (E)v;
        }
        return ToEnum<E>(v.ToString(), def);
    }

    /// <summary>
    /// Sets a runtime property to its new value (the old value is the caller's record of the change).
    /// </summary>
    public void FirePropChangeEvent(PID id, object newValue, object oldValue)
    {
        values[id] = newValue;
    }

    public static T Get<T>(Dictionary<int, Property> table, int id, PID pid, T def = default(T))
    {
        Property row;
        if (table == null || !table.TryGetValue(id, out row) || row == null)
        {
            return def;
        }
        return row.GetProperty<T>(pid, def);
    }

    public static E ToEnum<E>(string s, E def) where E : struct
    {
        E e;
        if (string.IsNullOrEmpty(s) || !Enum.TryParse<E>(s.Trim(), true, out e))
        {
            return def;
        }
        return e;
    }

    public static E ToEnum<E>(int v, E def) where E : struct
    {
        if (!Enum.IsDefined(typeof(E), Enum.ToObject(typeof(E), v)))
        {
            return def;
        }
        return (E)Enum.ToObject(typeof(E), v);
    }

    /// <summary>
    /// Converts the text of a cell to the asked type; false when the text does not read as one.
    /// </summary>
    internal static bool Parse(string s, Type type, out object result)
    {
        result = null;
        if (type == typeof(string) || type == typeof(object))
        {
            result = s;
            return true;
        }
        if (s.Length == 0)
        {
            return false;
        }
        if (type == typeof(int))
        {
            int i;
            if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            {
                return false;
            }
            result = i;
            return true;
        }
        if (type == typeof(float))
        {
            float f;
            if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            {
                return false;
            }
            result = f;
            return true;
        }
        if (type == typeof(int[]))
        {
            int[] a;
            if (!ParseInts(s, ';', out a))
            {
                return false;
            }
            result = a;
            return true;
        }
        if (type == typeof(List<int[]>))
        {
            var list = new List<int[]>();
            foreach (string part in s.Split(';'))
            {
                int[] a;
                if (!ParseInts(part, ',', out a))
                {
                    return false;
                }
                list.Add(a);
            }
            result = list;
            return true;
        }
        if (type.IsEnum)
        {
            try
            {
                result = Enum.Parse(type, s.Trim(), true);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
        try
        {
            result = Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool ParseInts(string s, char separator, out int[] result)
    {
        string[] parts = s.Split(separator);
        result = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result[i]))
            {
                return false;
            }
        }
        return true;
    }
}
