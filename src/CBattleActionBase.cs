/*
 * Base for battle actions chained by callback. Execute runs the subclass's DoExecute; if that
 * throws, it logs the exception and still invokes the callback so the chain keeps moving. OnEnd
 * lets subclasses finish at once or after a delay.
 */
using UnityEngine;

public abstract class CBattleActionBase
{
    /// <summary>
    /// Execute whole action.
    /// </summary>
    public void Execute(VoidCallback cb)
    {
        try
        {
            DoExecute(cb);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            if(cb!= null) cb();
        }
    }

    protected abstract void DoExecute(VoidCallback cb);

    /// <summary>
    /// 当主体动作结束，做一些善后工作. 保证在此方法之后有一小段等待时间给一些特效或者表现做处理
    /// </summary>
    /// <param name="completeAttackTime">主体动作结束的时间</param>
    /// <param name="cb"></param>
    public void OnEnd(float completeAttackTime, VoidCallback cb)
    {
        // A time of 0 or less calls back synchronously. A time of 1.3 waits 1.3 seconds through
        // DelayCall.
        if (completeAttackTime > 0)
        {
            Utils.Instance.DelayCall(completeAttackTime, () =>
            {
                if (cb != null) cb();
            });
        }
        else
        {
            if (cb != null) cb();
        }
    }
}
