/*
 * Hides this background at start, then through UIManager.winAction shows it at the given
 * transform's local position plus 10 in z, or hides it when that transform is null.
 */
using UnityEngine;

public class UIBG : MonoBehaviour 
{

    void Start()
    {
        gameObject.SetActive(false);
        UIManager.Instance().winAction = (trans) =>
        {
            if (trans)
            {
                gameObject.SetActive(true);
                transform.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, trans.localPosition.z + 10);
            }
            else
                gameObject.SetActive(false);
        };
    }
}
