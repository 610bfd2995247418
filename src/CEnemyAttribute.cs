/// <summary>
/// 仇敌属性数据类
/// </summary>
public class CEnemyAttribute
{
    public int ID;
    public int iHatred_;         // 仇恨（积怨）值
    /// <summary>
    /// Despite its name, this field is an int.
    /// </summary>
    public int name;    // 对外描述信息
    public int iQuality_;        // 品质
    public int iHatredGoldRate_;  // 仇恨转换金币比率

    public CEnemyAttribute()
    {
    }
}
