/*
 * Base for free-memory queries: UpdateFreeMemory asks the subclass through OnGetFreeMemory, stores
 * the reported size in FreeMemory, then passes it to the optional callback.
 */
using System;

public abstract class MemoryAnalyzer
{
    protected const long Invalid = -1L;

    public abstract long FreeMemory { get; protected set; }

    public void UpdateFreeMemory(Action<long> cb = null)
    {
        try
        {
            this.OnGetFreeMemory(delegate(long size)
            {
                this.FreeMemory = size;
                if (cb != null)
                {
                    cb(size);
                }
            });
        }
        catch (Exception e)
        {
            // A synchronous exception gives the callback -1 but leaves FreeMemory unchanged.
            if (cb != null)
            {
                cb(-1L);
            }
            Main.LogException(e);
        }
    }

    protected MemoryAnalyzer()
    {
    }

    protected abstract void OnGetFreeMemory(Action<long> cb);
}
