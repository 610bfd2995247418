/*
 * String and color helpers; two of them just forward to existing utility methods.
 */
using UnityEngine;

public static class ExtensionMethods
{
    public static string ToHexString(this Color color)
    {
        // Each channel is scaled by 255 and truncated, so a color of (1, 0.5, 0) gives 255, 127, 0
        // and the text "[FF7F00]".
        return string.Format("[{0:X2}{1:X2}{2:X2}]",
            (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
    }

    public static T ToEnum<T>(this string s, T def)
    {
        return Utils.ToEnum<T>(s, def);
    }

    public static string[] SplitString(this string value, char cSeparator)
    {
        return CUtilityFunction.SplitString(value, cSeparator);
    }
}
