/// <summary>
/// Declares a delegate type for a parameterless method that returns nothing.
/// </summary>
public delegate void TimeSchedulerHandler();
