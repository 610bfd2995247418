/// <summary>
/// Game stages share CGameStageBase's empty virtual Enter and Quit hooks and each stage overrides
/// them: entering battle closes every UI window, the login stage hands both hooks to LoginScene,
/// leaving the main UI stage closes the main window, and TestStage does nothing. CGameInit only
/// logs when StartInit runs.
/// </summary>
public class CGameBattleStage : CGameStageBase
{
    public override void Enter(params object[] args)
    {
        UIManager.Instance().CloseAll();
    }

    public override void Quit()
    {
        
    }
}

public class CGameInit
{
	private bool bDoingInit;
	public CGameInit ()
	{
	}
	/// <summary>
	/// Always returns true.
	/// </summary>
	public bool StartInit()
	{
        Main.Log("ffffffffffffff44444444   StartInit");
       
        return true;
    }

}

public class CGameLoginStage : CGameStageBase
{
    public override void Enter(params object[] args)
    {
        LoginScene.EnterLogin();
    }

    public override void Quit()
    {
        LoginScene.QuitLogin();
    }
}

public class CGameMainUIStage : CGameStageBase
{
    public override void Enter(params object[] args)
    {
    }

    public override void Quit()
    {
        UIManager.Instance().CloseWindow(WinID.UIMain);
    }
}

public class CGameStageBase
{
    public virtual void Enter(params object[] args)
    {
    }

    public virtual void Quit()
    {
    }
}

public class TestStage : CGameStageBase
{
    public override void Enter(params object[] args)
    {
    }

    public override void Quit()
    {
    }
}
