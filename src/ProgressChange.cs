/*
 * Animates the fillAmount of the UISprite on the same object through a queue of from/to ranges,
 * one second each, in the order they were added. Begin takes the first range, and each tween's
 * completion starts the next, so the chain runs until the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class ProgressChange : MonoBehaviour
{

    public struct Data
    {
        public float fromValue;
        public float toValue;
    }

    private UISprite spriteProg;

    private iTween iTweenProg;

    private readonly List<Data> listData = new List<Data>();
    
    // Use this for initialization
    void Awake()
    {
        spriteProg = transform.GetComponent<UISprite>();
        if (spriteProg == null)
        {
            Debug.LogError("no sprite");
        }
    }

    public void AddData( Data data )
    {
        listData.Add(data);
    }
	
	public void Clear()
	{
		listData.Clear();
	}
    public void Begin()
    {
		System.Action doAction = null;
        // Declared as null first so the lambda can pass itself as the completion callback.
        doAction = () =>
		{
			if (listData.Count>0)
			{
				var data = listData[0];
				listData.RemoveAt(0);
				StartProgress(data.fromValue, data.toValue, doAction);
			}
			else
			{
                iTweenProg = null;
			}
		};
		doAction();
    }

    void StartProgress(float fromValue, float toValue, System.Action recall )
    {
        System.Action<iTween, object> onUpdate = (it, val) =>
        {
            spriteProg.fillAmount = (float)val;
        };

        System.Action<iTween, object> onComplete = (it, val) =>
        {
            recall();
        };
        
		// Destroys any running tween so two tweens never write fillAmount at once.
		if ( iTweenProg != null )
		{
			Destroy( iTweenProg );
			iTweenProg = null;
		}
        iTweenProg = iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", 1f, "onupdate", onUpdate, "oncomplete", onComplete));
    }

    
}
