using UnityEngine;

public class CloseUI : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3 (0, 0, 5);
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
		BoxCollider box = Utils.SafeGetComponent<BoxCollider> (gameObject);
		box.center = Vector3.zero;
		//NOTE: fix the UICanvas auto inspector bug
		box.size = new Vector3(1500,3000,0);
		UIWin ui = transform.parent.GetComponent<UIWin>();
		// Clicks close the parent UIWin; with none on the parent, clicks do nothing.
		UIEventListener.Get (gameObject).onClick = (go)=>{
			if(ui)
				UIManager.Instance().CloseWindow(ui);
		};
	}
}
