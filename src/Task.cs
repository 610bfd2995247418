/*
 * Pairs a task's server-side id, state and current count with config values looked up by that id.
 * Setting iTaskId_, which both constructors do, loads level, type, name and description ids,
 * experience, target array, rewards and ToUI from the Task table. Missing values default to -1, a
 * one-element array, an empty list or an empty string. CompareTo orders tasks by state first, then
 * by level.
 */
using System;
using System.Collections.Generic;
using HeroEraProto;

public class Task : IComparable
{
    private int _iTaskId_;
    public int iTaskState_; // 真正的任务完成状态
    public int level;
    public int iCurNum_; //  当前完成值
    
    private Dictionary<int, Property> taskCfg;

    /// <summary>
    /// Assigning 0 through the property still runs the config lookup for id 0.
    /// </summary>
    public Task()
    {
        iTaskId_ = 0;
        iTaskState_ = 0;
        iCurNum_ = 0;
    }

    public Task(TaskPropInfo proTaskInfo)
    {
        iTaskId_ = proTaskInfo.task_id;
        iTaskState_ = proTaskInfo.task_state;
        iCurNum_ = proTaskInfo.cur_num;
    }

   

    public int iTaskId_    
    {
        get
        {
            return this._iTaskId_;
        }
        set
        {
            // Any exception from the lookup is swallowed. Fields assigned before the failure keep
            // their new values, and the rest keep their previous ones.
            try
            {
                this._iTaskId_ = value;
                var taskCfg = Config.instance.GetTable(Config.Table.Task);
                level = Property.Get(taskCfg, value, PID.Level, -1);
                Type = Property.Get(taskCfg, value, PID.Type, -1);
                NameID = Property.Get(taskCfg, value, PID.NameID, -1);
                DesID = Property.Get(taskCfg, value, PID.DesID, -1);
                ExpReward = Property.Get(taskCfg, value, PID.ExpReward, -1);
                Taget = Property.Get(taskCfg, value, PID.Taget, new int[1]);
                Reward = Property.Get(taskCfg, value,  PID.Reward, new List<int[]>());
                ToUI = Property.Get(taskCfg, value,  PID.toUI, "");
            }
            catch (Exception)
            {
                
            }
           


        }
    }

    public int Type { get; private set; }
    public int NameID { get; private set; }
    public int DesID { get; private set; }
    public int ExpReward { get; private set; }
    public int[] Taget { get; private set; }
    public List<int[]> Reward { get; private set; }
    public string ToUI { get; private set; }
    /// <summary>
    /// The table is loaded on first access and cached. The iTaskId_ setter fetches the table into
    /// its own local and never fills this field.
    /// </summary>
    public Dictionary<int, Property> TaskCfg
    {
        get
        {
            if (taskCfg == null)
            {
                taskCfg = Config.instance.GetTable(Config.Table.Task);
               
            }

            return taskCfg;
        }
    }

    /// <summary>
    /// Sorts tasks with a higher state first and, within the same state, a lower level first. Equal
    /// levels return 0.
    /// </summary>
    public int CompareTo(object obj)
    {
        // A null argument sorts this task first. A non-Task argument makes ft null, and the
        // resulting exception is rethrown as a plain Exception that carries only the message.
        if (obj == null)
        {
            return -1;
        }
        int result = 0;
        try
        {
            Task ft = obj as Task;
            if (this.iTaskState_ == ft.iTaskState_)
            {
                result = this.level.CompareTo(ft.level);
            }
            else
            {
                result = (this.iTaskState_ < ft.iTaskState_) ? 1 : -1;
            }
        }
        catch (System.Exception ex)
        {
            throw new System.Exception(ex.Message);
        }
        return result;
    }
}
