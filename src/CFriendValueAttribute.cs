/// <summary>
/// 好友功能数值属性数据类
/// </summary>
public class CFriendValueAttribute
{
    public int ID;
    /// <summary>
    /// Holds the number; strParamUnit_ gives its unit.
    /// </summary>
    public int iParamValue_;   // 参数数值
    public string strParamUnit_;   // 参数单位
    public string strDetail_;    // 参数含义

    public CFriendValueAttribute()
    {
    }
}
