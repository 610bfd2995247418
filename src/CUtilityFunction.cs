/*
 * Static helpers for a Unity UI: building integers from smaller ones, parsing text that may be
 * null, blank or malformed, splitting and escaping strings, and finding child transforms,
 * GameObjects, UILabel and UISprite components by name. The parse helpers return 0 instead of
 * throwing. The lookups are layered: GameObject overloads check for null and pass on to Transform
 * overloads, and component getters build on those. A failed lookup is logged through Main.LogError
 * or Main.LogWarning by the layer that notices it and returns null up the chain. The only static
 * state is the UTF-8 encoding field.
 */
using UnityEngine;

public static class CUtilityFunction
{
    /// <summary>
    /// Packs two bytes with num1 as the high byte, so (0x12, 0x34) gives 0x1234; a high byte of
    /// 0x80 or more gives a negative short, e.g. (0xFF, 0xFF) gives -1.
    /// </summary>
    public static short CombineByteToShort(byte num1, byte num2)
    {
        return (short) ((num1 << 8) | (num2));
    }

    /// <summary>
    /// num1 fills the upper 16 bits and num2 the lower, so (1, 2) gives 65538; a num1 of 0x8000 or
    /// more sets the sign bit and the int comes out negative.
    /// </summary>
    public static int CombineUshortToInt(ushort num1, ushort num2)
    {
        return (num1 << 16) | (num2);
    }

    //自动换行
    public static string AutoWrapLine(string srcStr, int lineWordsNum, ref int lineCount)
    {
        // Puts "\n" before every lineWordsNum-th character and returns the line count through
        // lineCount: "abcdefg" with 3 gives "abc\ndef\ng" and lineCount 3. Null input returns null
        // and leaves lineCount as it was, and "" gives "" with lineCount 1. A lineWordsNum of zero
        // makes the modulo throw for any string longer than one character.
        if (srcStr == null) return null;

        string newString = string.Empty;
        int cnt = 1;
        for (int i = 0; i < srcStr.Length; i++)
        {
            // The i > 0 test keeps a break from going in front of the first character.
            if (i > 0 && i % lineWordsNum == 0)
            {
                newString += "\n";
                cnt++;
            }

            newString += srcStr[i];
        }

        lineCount = cnt;
        return newString;
    }

    /// <summary>
    /// Public static field, so one UTF-8 encoding instance is created for the class and can be read
    /// or replaced by any code.
    /// </summary>
    public static System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

    /// <summary>
    /// Null, empty or whitespace-only text gives 0, and so does text int.Parse rejects, overflow
    /// included: " 7 " gives 7, but "abc" and "99999999999" give 0. A real 0 looks the same as a
    /// failure.
    /// </summary>
    public static int ParseNullableInt(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            return int.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    public static float ParseNullableSingle(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            // Parsed with the invariant culture, so "1.5" reads the same whatever the device's
            // decimal separator.
            return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Same as ParseNullableInt, but a negative value such as "-1" is out of range for uint and so
    /// returns 0.
    /// </summary>
    public static uint ParseNullableUInt(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            return uint.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Parses as int and then narrows with a cast, so an int outside short's range is not rejected:
    /// in the default unchecked context "40000" wraps to -25536. Text beyond int's range still
    /// gives 0.
    /// </summary>
    public static short ParseNullableShort(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            return (short)int.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Same int-then-cast path: unchecked, "-1" becomes 65535 and "70000" becomes 4464.
    /// </summary>
    public static ushort ParseNullableUShort(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            return (ushort)int.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Uses byte.Parse directly, unlike the short and ushort versions, so "256" or "-1" fails and
    /// returns 0 instead of wrapping.
    /// </summary>
    public static byte ParseNullableByte(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            return byte.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns the trimmed text, or string.Empty for null or blank input, so the result is never
    /// null.
    /// </summary>
    public static string PraseTrimString(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return string.Empty;
        else
        {
            try
            {
                return value.Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    //玩家自定义输入的内容 避免里面含有特殊字符
    public static string ProcessUserInputString(string userInput)
    {
        // Puts a backslash before %, #, ~[ and ]~: "50%#" becomes "50\%\#" and "a]~" becomes
        // "a\]~". A null input gives "" because the builder starts out empty.
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(userInput);
        strBuilder.Replace("%", @"\%");
        strBuilder.Replace("#", @"\#");
        strBuilder.Replace("~[", @"\~[");
        strBuilder.Replace("]~", @"\]~");
        return strBuilder.ToString();
    }

    public static string RemoveNbsp(string input)
    {
        if (input.Contains("&nbsp;"))
        {
            input = input.Replace("&nbsp;", string.Empty);
            // Recursion repeats the removal until no "&nbsp;" remains, including ones formed by
            // joining text around a removed one; a null input throws.
            return RemoveNbsp(input);
        }
        else
            return input;
    }

    public static string[][] SplitStringWithSemicolonThenComma(string value)
    {
        // Blank input returns null, not an empty array, and a null value throws on Trim. "1,2;3"
        // gives [["1","2"],["3"]]; empty pieces are kept, so "1;" gives [["1"],[""]].
        if (value.Trim().Length <= 0)
            return null;

        char c;
        c = ';';
        string[] strTmp = value.Split(c);//c为分割符，c == ';'
        string[][] strResult = new string[strTmp.GetLength(0)][];
        int index = 0;
        foreach (string str in strTmp)
        {
            char[] c2 = new char[] { ',' };
            strResult[index] = str.Split(c2);
            index++;
        }
        return strResult;
    }

    //按一定规则分割字符串value
    public static string[] SplitStringWithSomething(string value, string[] splitstr)
    {
        // Splits on any of the separator strings and drops empty pieces, so "a||b" with {"|"}
        // gives {"a","b"}; blank input returns null.
        if (value.Trim().Length <= 0)
            return null;

        string[] strResult = value.Split(splitstr, System.StringSplitOptions.RemoveEmptyEntries);        
        return strResult;
    }

    public static string[] SplitString(string value, char cSeparator)
    {
        // Unlike SplitStringWithSomething, empty pieces are kept: "a,,b" split on ',' gives
        // {"a","","b"}. Blank input returns null.
        if (value.Trim().Length <= 0)
            return null;

        char[] c = new char[] { cSeparator };
        return value.Split(c);//用c分割
    }

    // 根据用户输入的值与最大值最小值比较，返回介于二者之间的有效值;  
    public static T Clamp<T>(T value, T max, T min) where T : System.IComparable<T>
    {
        // The arguments come in the order max then min: Clamp(15, 10, 0) gives 10 and Clamp(-3,
        // 10, 0) gives 0. Both checks test the original value and the min check runs last, so when
        // min is above max, a value between them ends up as min.
        T result = value;
        if (value.CompareTo(max) > 0)
            result = max;
        if (value.CompareTo(min) < 0)
            result = min;
        return result;
    }

    //交换对象
    public static void Swap<T>(ref T value1, ref T value2) where T : new()
    {       
        // The new() constraint allows only types with a public parameterless constructor, so
        // string, for one, can't be swapped here.
        T t = new T();
        t = (T)value1;
        value1 = value2;
        value2 = t;
    }

    public static Transform FindGameObjectTransformByName(Transform root, string strName)
    {
        // Passing true includes inactive objects, and root itself is in the list, so a root with
        // that name is returned; the first match in the array's order wins.
        Transform[] childList = root.gameObject.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < childList.Length; ++i)
        {
            if (childList[i].name == strName)
            {
                return childList[i];
            }
        }

        // A miss logs a warning naming root and returns null.
        Main.LogWarning(string.Format("Can't find bone:{0} at object:{1}", strName, root.name));
        return null;
    }

    public static void TransformReset(Transform transform)
    {
        if (transform != null)
        {
            // Puts the object at its parent's origin with unit scale and no rotation; a null
            // transform is ignored.
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Opaque white when isColor is true, otherwise (255, 0, 255, 255); a null sprite is ignored.
    /// </summary>
    public static void SetButtonColorState(UISprite spriteButtonBg, bool isColor)
    {
        if (spriteButtonBg == null)
        {
            return;
        }

        if (isColor)
        {
            spriteButtonBg.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            spriteButtonBg.color = new Color32(255, 0, 255, 255);
        }
    }

    public static Transform GetTransFindChildren(Transform trans, string child)
    {

        if (trans == null)
        {
            Main.LogError("GetTransFindChildren:transform is null of find = " + child);
            return null;
        }

        // With no includeInactive argument, inactive children are skipped, unlike
        // FindGameObjectTransformByName; trans itself is in the list and can match.
        Transform[] children = trans.GetComponentsInChildren<Transform>();

        for (int i = 0; i < children.Length; ++i)
        {
            if (children[i].name.Equals(child))
            {
                return children[i];
            }
        }

        // Both a null trans and a miss log an error and return null, so the wrappers below only
        // check for null.
        Main.LogError("GetTransFindChildren: " + child + " is null in trans=" + trans.name);
        return null;
    }

    public static Transform GetTransFindChildren(GameObject gameobject, string child)
    {

        if (gameobject == null)
        {
            Main.LogError("GetTransFindChildren:gameobject is null of find = " + child);
            return null;
        }

        return GetTransFindChildren(gameobject.transform, child);
    }

    public static GameObject GetGameObjectFindChildren(Transform trans, string child)
    {
        // These wrappers log nothing of their own; a miss was already logged by
        // GetTransFindChildren.
        Transform childTrans = GetTransFindChildren(trans, child);
        if (childTrans != null)
        {
            return childTrans.gameObject;
        }

        return null;
    }

    public static GameObject GetGameObjectFindChildren(GameObject gameobject, string child)
    {
        Transform childTrans = GetTransFindChildren(gameobject, child);
        if (childTrans != null)
        {
            return childTrans.gameObject;
        }

        return null;
    }

    public static UILabel GetUILabelFindChildren(GameObject gameobject, string child)
    {
        Transform childTrans = GetTransFindChildren(gameobject, child);
        if (childTrans == null)
            return null;

        // A child that is found but has no UILabel logs its own error; a missing child was logged
        // by the lookup.
        UILabel label = childTrans.GetComponent<UILabel>();
        if (label == null)
        {
            Main.LogError("GetUILabelFindChildren:get label is null of find = " + child);
            return null;
        }

        return label;
    }

    public static UISprite GetUISpriteFindChildren(GameObject gameobject, string child)
    {
        Transform childTrans = GetTransFindChildren(gameobject, child);
        if (childTrans == null)
            return null;

        UISprite sprite = childTrans.GetComponent<UISprite>();
        if (sprite == null)
        {
            Main.LogError("GetUISpriteFindChildren:get sprite is null of find = " + child);
            return null;
        }

        return sprite;
    }


    //使用Transform的Find ， 获取不到存在一种情况 就是Hierarchy中GameObject的名称带/  （unity会将其转化为一个多层次的child）
    public static GameObject GetGameObjectFindChild(Transform trans, string child)
    {
        // Transform.Find reads child as a path relative to trans, so a plain name matches only a
        // direct child and "a/b" goes down two levels; it doesn't search deeper by itself as the
        // *FindChildren helpers do.
        if (trans == null)
        {
            Main.LogError("GetGameObjectFindChild:Transform is null of find = " + child);
            return null;
        }

        Transform childTrans = trans.Find(child);

        if (childTrans == null)
        {
            Main.LogError("GetTransFindChildren: " + child + " is null in trans=!" + trans.name);
            return null;
        }

        return childTrans.gameObject;
    }

    /// <summary>
    /// Declared with this, so it can be called on a GameObject as an extension method; it checks
    /// for null and passes on to the Transform version.
    /// </summary>
    public static GameObject GetGameObjectFindChild(this GameObject gameobject, string child)
    {

        if (gameobject == null)
        {
            Main.LogError("GetGameObjectFindChild:gameobject is null of find = " + child);
            return null;
        }

        return GetGameObjectFindChild(gameobject.transform, child);
    }

    public static UILabel GetUILabelFindChild(this GameObject gameobject, string child)
    {
        // The argument is a GameObject, so this resolves to the GameObject overload and shares its
        // null check and logging.
        GameObject childGameObject = GetGameObjectFindChild(gameobject, child);
        if (childGameObject == null)
            return null;

        UILabel label = childGameObject.GetComponent<UILabel>();
        if (label == null)
        {
            Main.LogError("GetUISpriteFindChild:get label is null of find = " + child);
            return null;
        }

        return label;
    }

    public static UISprite GetUISpriteFindChild(this GameObject gameobject, string child)
    {
        GameObject childGameObject = GetGameObjectFindChild(gameobject, child);
        if (childGameObject == null)
            return null;

        UISprite sprite = childGameObject.GetComponent<UISprite>();
        if (sprite == null)
        {
            Main.LogError("GetUISpriteFindChild:get sprite is null of find = " + child);
            return null;
        }

        return sprite;
    }


    //查找指定的子物体（前提是知道这个子物体在第几层）
    public static GameObject FindMultiLayerChildren(Transform trans, string strChild, int layerCount)
    {
        // Depth-first search limited in depth, where trans counts as the first layer: the test
        // compares the old layerCount and then decrements it. With 2, trans is checked, each child
        // is called with 1 and checked, and grandchildren get 0 and return null. So n searches
        // trans plus n-1 levels below, and 0 or less finds nothing.
        if (trans == null)
        {
            Main.LogError("FindMultiLayerChildren:trans is null of find = " + strChild);
            return null;
        }

        if (layerCount-- <= 0)
            return null;

        // A match on trans returns at once, so a shallower match wins over any deeper one;
        // children are visited in index order.
        if (trans.name.Equals(strChild))
        {
            return trans.gameObject;
        }
        else
        {
            int iCount = trans.childCount;

            for (int i = 0; i < iCount; i++)
            {
                GameObject resObj = FindMultiLayerChildren(trans.GetChild(i), strChild, layerCount) as GameObject;
                if (resObj != null)
                {
                    return resObj;
                }
            }
        }

        return null;

    }

    public static GameObject FindMultiLayerChildren(GameObject gameobject, string strChild, int layerCount)
    {
        if (gameobject == null)
        {
            Main.LogError("FindMultiLayerChildren:gameobject is null of find = " + strChild);
            return null;
        }

        return FindMultiLayerChildren(gameobject.transform, strChild, layerCount);
    }


    //查找指定的子物体（前提是知道这个子物体在第几层,而且到该层后，不再查找，到最后一层的对象）
    public static GameObject FindLastLayerChildren(Transform trans, string strChild, int layerCount)
    {
        // Counts layers as FindMultiLayerChildren does, but a name only counts once layerCount has
        // dropped to 0, that is exactly n-1 levels below trans. With 2 only direct children can
        // match, and trans itself can match only when n is 1.
        if (trans == null)
        {
            Main.LogError("FindLastLayerChildren:trans is null of find = " + strChild);
            return null;
        }

        if (layerCount-- <= 0)
            return null;

        // layerCount-- <= 0 => layerCount = layerCount - 1

        if (layerCount == 0 && trans.name.Equals(strChild))
        {
            return trans.gameObject;
        }
        else
        {
            // Nodes above the target depth recurse; at the target depth a non-matching node passes
            // 0 to its children, which return null at once.
            int iCount = trans.childCount;

            for (int i = 0; i < iCount; i++)
            {
                GameObject resObj = FindLastLayerChildren(trans.GetChild(i), strChild, layerCount) as GameObject;
                if (resObj != null)
                {
                    return resObj;
                }
            }
        }

        return null;
    }

    public static GameObject FindLastLayerChildren(GameObject gameobject, string strChild, int layerCount)
    {
        if (gameobject == null)
        {
            Main.LogError("FindLastLayerChildren:gameobject is null of find = " + strChild);
            return null;
        }

        // The GameObject is checked for null and logged here, and the Transform overload does the
        // search.
        return FindLastLayerChildren(gameobject.transform, strChild, layerCount);
    }

}
