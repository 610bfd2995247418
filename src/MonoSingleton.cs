/*
 * Lazily resolves one shared instance of component type T. On first access it adopts the single T
 * found in the scene, or keeps the first of several and destroys the others, or creates a new
 * GameObject under "Main" tagged as a manager. It then runs Init.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance_;

    public static T instance
    {
        get { return MonoSingleton<T>.Instance(); }
    }

	public static T Instance()
	{
		if (instance_ == null)
		{
			MonoSingleton<T>.Create();
		}
		return instance_;
	}

	public static T Create()
	{
		T[] ins = FindObjectsOfType<T>();
		if (ins.Length == 0)
		{
			instance_ = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();

			GameObject gMain = GameObject.Find("Main");
			instance_.transform.parent = gMain.transform;
            instance_.tag = Tag.Manager;
		}
		else if (ins.Length == 1)
		{
			instance_ = ins[0];
		}
		else
		{
			Main.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
			instance_ = ins[0];
			for (int i = 1; i < ins.Length; ++i)
			{
				Destroy(ins[i].gameObject);
			}
		}
		// Init runs on every Create, including a Create that follows Clear.
		instance_.Init();
		return instance_;
	}

	/// <summary>
	/// Destroys the stored instance immediately and nulls the field, so the next Instance call runs
	/// Create again.
	/// </summary>
	public void Clear ()
	{
		if (!instance_)
			return;
		DestroyImmediate(instance_.gameObject);
		instance_ = null;
	}

	protected virtual void Init()
	{

	}
}
