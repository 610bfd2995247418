/*
 * Component for a tappable scene object. Awake moves it to the interact layer, and Init finds its
 * label children once. OnTap plays an optional sequence and forwards the tap to onTap, and Focus
 * moves the main camera to it.
 */
using UnityEngine;
using System;

public class Interact : MonoBehaviour
{
    public System.Action<int> onTap;

    private USSequencer seqOnClick;
    private USSequencer seqOnFocus;

    [SerializeField]
    private GameObject[] relatedObjects;

    private UILabel title;
    private UILabel count;
	private UILabel count1;
    private bool inited = false;

    /// <summary>
    /// The setters do nothing while the matching label is missing, for example before Init or when
    /// the child doesn't exist.
    /// </summary>
    public string Title { set { if (title) title.text = value; } }
    public UILabel GetCount() { return count; }
	public string Count { set { if (count) count.text = string.Empty; } }
	public UILabel GetCount1() { return count1; }
    public string Count1 { set { if (count1) count1.text = value; } }

    public void OnTap(int tapCount = 0)
    {
        if (seqOnClick)
        {
            seqOnClick.Play();
        }

        // The tap count is forwarded unchanged, and callers that omit it pass 0.
        if (onTap != null)
        {
            onTap(tapCount);
        }
    }

    public void Focus()
    {
        SceneManager.CurrentScene.MoveMainCameraCtrlTo(transform);

        if (seqOnFocus)
        {
            seqOnFocus.Play();
        }
    }

    void Awake()
    {
        gameObject.layer = Utils.LayerInteract;
    }

    public void Init()
    {
        // Guarded so repeated calls don't search the hierarchy again.
        if (inited) return;
        inited = true;

        try
        {
            // Only direct children named _R are searched. Only their direct children named _Name,
            // _Count or _Count1 become labels, and each is given the UI manager's default font.
            foreach (Transform child in transform)
            {
                if (child.name == "_R")
                {
                    foreach (Transform c in child)
                    {
                        if (c.name == "_Name")
                        {
                            title = c.GetComponent<UILabel>();
                            if (title)
                            {
                                title.font = UIManager.Instance().defFont;
                            }
                        }
                        else if (c.name == "_Count")
                        {
                            count = c.GetComponent<UILabel>();
                            if (count)
                            {
                                count.font = UIManager.Instance().defFont;
                            }
                        }
                        else if (c.name == "_Count1")
                        {
                            count1 = c.GetComponent<UILabel>();
                            if (count1)
                            {
                                count1.font = UIManager.Instance().defFont;
                            }
                        }
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any failure is logged and swallowed. Labels found before it stay assigned, and
            // inited stays true.
            Debug.LogException(ex);
        }
    }

    public void SetRelatedObjects(bool active)
    {
        // An unset or empty array leaves everything unchanged, and null entries are skipped.
        if (relatedObjects == null || relatedObjects.Length == 0)
        {
            return;
        }

        for (int i = 0; i < relatedObjects.Length; ++i)
        {
            if (relatedObjects[i])
            {
                relatedObjects[i].SetActive(active);
            }
        }
    }

    public void SetEnable(bool enable)
    {
        if (enable)
        {
            gameObject.SetActive(true);
        }
        else
        {
            // When disabling, the object itself stays active only if tagged temp. The title's
            // parent and the collider are still turned off.
            gameObject.SetActive(tag == "temp");
        }

        if (title)
        {
            title.transform.parent.gameObject.SetActive(enable);
        }

        if (collider)
        {
            collider.enabled = enable;
        }
    }
}
