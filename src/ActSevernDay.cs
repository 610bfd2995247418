/// <summary>
/// Plain data holders with public fields or pass-through properties and no validation; any values
/// are filled in by callers.
/// </summary>
public class ActSevernDay
{
    public int allDays;
    public bool fetchToday;

    public ActSevernDay()
    { }
}

/// <summary>
/// Holds an ID, a time counter and a state value.
/// </summary>
public class ActOnlineReward
{
    public int ID;
    public int leftTime;
    public int state;

    /// <summary>
    /// A new instance starts with ID and leftTime at zero and state at 2, not at the default zero.
    /// </summary>
    public ActOnlineReward()
    {
        this.ID = 0;
        this.leftTime = 0;
        this.state = 2;
    }
}

/// <summary>
/// Holds a counter and two flags, all set explicitly to their zero or false defaults.
/// </summary>
public class ActPray
{
    public int num;
    public bool one;
    public bool second;

    public ActPray()
    {
        num = 0;
        one = false;
        second = false;
    }
}

public class ActPrayRewardInfo
{
    public int ID;
    public int num;
    public ActPrayRewardInfo()
    {
        ID = 0;
        num = 0;
    }
}

public class ActEveryDay
{
    public int allSignDays;
    public bool signToday;
    public int daysNum;
    public int curDay;

    public ActEveryDay()
    { }
}


/// <summary>
/// Wraps one integer behind a get/set property with no checks.
/// </summary>
public class ActWelfareOfWorld
{
    private int actContent;

    public ActWelfareOfWorld() { }
    public int ActContent
    {
        get{
            return this.actContent;
        }
        set{
            this.actContent=value;
        }
    }
}

/// <summary>
/// Four integers, each exposed through a get/set property that stores any value unchanged,
/// including negatives.
/// </summary>
public class RandomCopyClass {
	private int copyNum;
	private int acttime;
	private int rewardId;
	private int rewardCount;
	
	public RandomCopyClass() { }
	
	public int CopyNum
	{
		get{
			return this.copyNum;
		}
		set{
			this.copyNum=value;
		}		
	}
	
	public int ActTime
	{
		get{
			return this.acttime;
		}
		set{
			this.acttime=value;
		}		
	}
	
	public int RewardId
	{
		get{
			return this.rewardId;
		}
		set{
			this.rewardId=value;
		}		
	}
	
	public int RewardCount
	{
		get{
			return this.rewardCount;
		}
		set{
			this.rewardCount=value;
		}		
	}
	
}
