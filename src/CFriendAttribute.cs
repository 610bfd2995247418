using UnityEngine;

/// <summary>
/// 好友属性数据类
/// </summary>
public class CFriendAttribute
{
    /// <summary>
    /// Despite its name, this field is an int.
    /// </summary>
    public int name;              // 对外描述信息
    public int iFavourMinLimit_;        // 下限点数
    public int iQuality_;               // 品质
    public int battleFriendShipPonit_;      // 和亲友度
    public int ID;              // 好友等级描述文本

    public CFriendAttribute()
    {
    }
}
