/// <summary>
/// 单例模式，代码自动初始化并加载到场景中
/// </summary>
/// <typeparam name="T"></typeparam>
public class ISingleton<T>
    where T : ISingleton<T>, new()
{  
    /// <summary>
    /// A static field in a generic class exists once per closed type, so each T keeps its own
    /// instance.
    /// </summary>
    private static T instance_ = null;  
  
    public static T instance
    {
        get { return Instance(); }
    }

    public static T Instance()
    {  
        if(instance_ != null)  
            return instance_; 
  
        return Create();  
    }  
  
    public static T Create()  
    {          
        // Creates the instance lazily on first access and runs Init exactly once, right after
        // construction.
        if(instance_ == null)  
        {    
            instance_ = new T();
			instance_.Init();
        }
  
        return instance_;  
    }
  
    public static void Destory()  
    {  
        // Disposes the instance if it implements IDisposable, then clears it so the next access
        // builds and initialises a fresh one.
        if(instance_ != null)  
        {  
            if (instance_ is System.IDisposable)  
            {  
                (instance_ as System.IDisposable).Dispose();  
                System.GC.SuppressFinalize(instance_);  
            }  
  
            instance_ = null;  
        }  
    }

	protected virtual void Init()
	{

	}
}  
