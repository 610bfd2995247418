/*
 * Has the same shape as the default analyzer, but each free-memory query passes the fixed value
 * 800 to a non-null callback instead of measuring anything.
 */
using System;

public class EditorMemoryAnalyzer : MemoryAnalyzer
{
    private long freeMemory;

    public EditorMemoryAnalyzer()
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
        long freeMemory = 800L;
        if (cb != null)
        {
            cb(freeMemory);
        }
    }
}
