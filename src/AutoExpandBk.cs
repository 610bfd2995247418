/*
 * Resizes this object's x scale to follow a label's text length, recomputing only on frames where
 * the length has changed.
 */
using UnityEngine;

public class AutoExpandBk : MonoBehaviour {
    public UILabel labelText;
   

    int curTextLen;
    //容差
    public float margkin = 10;
    void Update()
    {
        if (labelText == null || labelText.font == null)
        {
            return;
        }
        if (curTextLen != labelText.text.Length)
        {
            curTextLen = labelText.text.Length;
            Vector3 scale = transform.localScale;
            // For example, 5 characters at font size 20 with margkin 10 give a width of 110.
            float width = curTextLen * labelText.font.size + margkin;
            transform.localScale = new Vector3(width, scale.y, scale.z);
        }
    }
}
