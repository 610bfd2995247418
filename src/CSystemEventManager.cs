/*
 * Routes global events by type to multicast callbacks kept in one static table. Listeners are
 * combined into, and removed from, a single delegate per type under a lock. A type whose last
 * listener is removed drops out of the table.
 */
using System;
using System.Collections.Generic;

public static class CSystemEventManager {
    private static Dictionary<ESystemEventType, Delegate> mEventTable = new Dictionary<ESystemEventType, Delegate>();

    /// <summary>
    /// 增加一个指定类型的事件
    /// </summary>
    public static void AddListener(ESystemEventType enEventType, Callback<object> kHandler) {
        lock(mEventTable) {
            if(!mEventTable.ContainsKey(enEventType))
                mEventTable.Add(enEventType, null);
            mEventTable[enEventType] = (Callback<object>)Delegate.Combine((Callback<object>)mEventTable[enEventType], kHandler);
        }
    }


    /// <summary>
    /// 移除一个指定类型的事件
    /// </summary>
    public static void RemoveListener(ESystemEventType enEventType, Callback<object> kHandler) {
        lock(mEventTable) {
            if(mEventTable.ContainsKey(enEventType)) {
                mEventTable[enEventType] = (Callback<object>)Delegate.Remove((Callback<object>)mEventTable[enEventType], kHandler);

                if(mEventTable[enEventType] == null)
                    mEventTable.Remove(enEventType);
            }
        }
    }


    /// <summary>
    /// 发生一个指定类型的事件
    /// </summary>
    public static void Invoke(ESystemEventType enEventType, object arg1 = null) {
        try {
            Delegate tmpDelegate;
            // Reads the table without the lock. An exception from any listener is logged, and
            // listeners after it in the chain do not run for that call.
            if(mEventTable.TryGetValue(enEventType, out tmpDelegate)) {
                Callback<object> kCallbackFunc = tmpDelegate as Callback<object>;
                if(kCallbackFunc != null)
                    kCallbackFunc(arg1);
            }
        } catch(Exception ex) {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// 游戏销毁反初始化
    /// </summary>
    public static void UnInit() {
        // Removes every listener of every event type.
        mEventTable.Clear();
    }
}
