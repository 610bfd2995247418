/*
 * Shows a skip button during a guide and asks for confirmation before quitting the guide. The
 * guide manager controls the button's visibility through a callback set in Awake and cleared in
 * OnDestroy.
 */
using UnityEngine;

public class UISkipGuide : MonoBehaviour
{
    GameObject btnSkip;

    public UISkipGuide()
	{

	}
	
	// Use this for initialization
	void Awake ()
    {
        btnSkip = transform.FindChild("BtnSkip").gameObject;
        UIEventListener.Get(btnSkip).onClick = (GameObject go) =>
        {
            // The guide quits only if the player confirms the tip.
            UITipManager.Instance().ShowTip(11104, (bool isSure) =>
            {
                if (isSure)
                {
                    MonoSingleton<GuideMgr>.instance.QuitGuide();
                }
            });
        };

        // Assignment replaces any callback already set on OnShowSkip.
        MonoSingleton<GuideMgr>.instance.OnShowSkip = (bool valid) =>
         {
             btnSkip.SetActive(valid);
         };
	}

    void OnDestroy()
    {
        // Clearing the callback stops the guide manager from calling into this destroyed object.
        MonoSingleton<GuideMgr>.instance.OnShowSkip = null;
    }
}
