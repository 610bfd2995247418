/*
 * Relays three character-creation animation cues to the UICreateRole window: a move with a toggle
 * time, the start of summoning, and the finish. Each handler first asks UIManager whether that
 * window is open, so a cue that arrives while it is closed does nothing.
 */
using UnityEngine;

public class JumpEvent : MonoBehaviour
{
	void OnJumpEvent(float toggleTime)
	{
        if (UIManager.Instance().IsOpen(WinID.UICreateRole))
        {
            UICreateRole create = UIManager.GetUI<UICreateRole>();
            create.BeginMoveAnim(toggleTime);
        }
	}

    void OnSummonBeginEvent()
    {
        if (UIManager.Instance().IsOpen(WinID.UICreateRole))
        {
            UICreateRole create = UIManager.GetUI<UICreateRole>();
            create.BeginSummonAnim();
        }
    }

    void OnAnimFinish()
    {
        if (UIManager.Instance().IsOpen(WinID.UICreateRole))
        {
            UICreateRole create = UIManager.GetUI<UICreateRole>();
            create.FinishAnim();
        }
    }
}
