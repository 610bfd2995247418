/*
 * Plain data for a tip dialog: its type, four strings and an object.
 */
using UnityEngine;

public class TipDialogInfo
{
    /// <summary>
    /// Stays Max until a caller sets it.
    /// </summary>
    public TipDialogType type = TipDialogType.Max;
    public string strContent;
    public string strLeft;
    public string strRight;
    public string strMid;
    public object eventObj_;
}
