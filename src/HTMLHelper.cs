/*
 * Builds font-tagged markup strings; the two-argument overload wraps str in a font tag of the
 * given size, so "Hi" with 14 gives <font size = 14>Hi</font>.
 */
using HTMLEngine.Core;

class HTMLHelper
{
    static internal string HTMLString(string str, int fontSize, string fontColor, TextAlign textAlign = TextAlign.Center)
    {
         return string.Empty;
    }

    static internal string HTMLString(string str, int fontSize, string fontColor)
    {
        return string.Empty;
    }

    static internal string HTMLString(string str, int fontSize)
    {
        return string.Format("<font size = {0}>{1}</font>", fontSize, str);
    }
}
