/*
 * Reports free memory through a FreeMemory property backed by a field with a protected setter.
 * Each query hands MemoryAnalyzer.Invalid to the callback when one is given.
 */
using System;

public class DefaultMemoryAnalyzer : MemoryAnalyzer
{
    private long freeMemory;

    public DefaultMemoryAnalyzer()
    {
    }

    public override long FreeMemory
    {
        get
        {
            return this.freeMemory;
        }
        protected set
        {
            this.freeMemory = value;
        }
    }

    protected override void OnGetFreeMemory(Action<long> cb)
    {
        long freeMemory = MemoryAnalyzer.Invalid;
        if (cb != null)
        {
            cb(freeMemory);
        }
    }
}
