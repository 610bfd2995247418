/// <summary>
/// Plain bundle for one scheduled callback: id, repeat count, per-frame duration, fSartTime_ and
/// the handler to call.
/// </summary>
public class CTimeSchedulerPara
{
	public int iSchedulerID_;
	public int iSchedulingTimes_;
	public float fContinuedTime_;	// 帧持续时间
	public float fSartTime_;

	public TimeSchedulerHandler schedulerHandler_;
};
