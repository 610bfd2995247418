/*
 * Gives process-wide access to free-memory readings through the static Instance. The analyzer is
 * built lazily on first use as an AndroidMemoryAnalyzer and refreshed once. It is also registered
 * with SceneManager, so it refreshes again whenever that callback gets true.
 */
using System;

public class MemoryMonitor
{
    public static MemoryMonitor Instance = new MemoryMonitor();

    private MemoryAnalyzer analyzer;

    public MemoryMonitor()
    {
    }

    private MemoryAnalyzer Analyzer
    {
        get
        {
            if (this.analyzer == null)
            {
                this.analyzer = this.GetMemoryAnalyzer();
                this.analyzer.UpdateFreeMemory(null);
                MonoSingleton<SceneManager>.instance.RegistCallback(new Predicate<bool>(UpdateMemoryState));
            }
            return this.analyzer;
        }
    }

    private MemoryAnalyzer GetMemoryAnalyzer()
    {
        MemoryAnalyzer memoryAnalyzer = new AndroidMemoryAnalyzer();
        return memoryAnalyzer;
    }

    private bool UpdateMemoryState(bool done)
    {
        // The field is assigned before this callback is registered, so it is not null here.
        if (done)
            this.analyzer.UpdateFreeMemory(null);
        return false;
    }

    /// <summary>
    /// Returns the last stored reading without starting a refresh.
    /// </summary>
    public long GetFreeMemory()
    {
        return this.Analyzer.FreeMemory;
    }

    public void UpdateMemoryState(Action<long> cb = null)
    {
        this.Analyzer.UpdateFreeMemory(cb);
    }
}
