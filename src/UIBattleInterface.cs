using UnityEngine;

/// <summary>
/// The battle screen. Battle flies dropped treasure to its treasure box (Treasure, null while the window is absent);
/// goddess portraits take their sprites from its atlases.
/// </summary>
public class UIBattleInterface : UIWin
{
    public static Transform Treasure;

    protected override void OnInit()
    {
        base.OnInit();
        Treasure = transform.Find("Treasure");
    }

    void OnDestroy()
    {
        if (Treasure != null && Treasure.IsChildOf(transform))
        {
            Treasure = null;
        }
    }
}
