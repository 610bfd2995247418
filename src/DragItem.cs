/*
 * List item that forwards drag and press input to an optional UIDragPanelContents so its panel can
 * scroll. It calls onPress with ID and the OnOpen payload only for a press released with no drag
 * in between. RegDraggableButton routes a button's events here.
 */
using System;
using UnityEngine;


public class DragItem : WinItem {
	private int id;
	UIDragPanelContents drag;
	bool isDraging = false;
	public int ID{
		get { return id; }
	}
	public System.Action<GameObject,int,object> onPress;
	protected object ww;
	void Drag(GameObject go, Vector2 delta){
		if(drag){
			drag.OnDrag(delta);
		}
		isDraging = true;
	}

	protected void Press(GameObject go, bool isDown){
		if(drag){
			drag.OnPress(isDown);
		}
		if(isDown)
			isDraging = false;//init
		else if(!isDraging && onPress != null){
			onPress(go,ID,ww);
		}
	}


	protected void RegDraggableButton (GameObject button) {
		if (!button) return;
		
		UIEventListener listener = UIEventListener.Get(button);
		listener.onDrag = Drag;
		listener.onPress = Press;
		listener.onClick = null;
	}


	override protected void OnInit () {
		gameObject.SetActive (true);
		drag = GetComponent<UIDragPanelContents> ();
	}

	override protected void OnOpen (object[] args) {
		try {
			if(args.Length > 0){
				// If the first argument is not an int, the cast throws and the catch below only
				// logs it.
				id = (int)args[0];
			}else{
				Main.LogError("Error args!");
				return;
			}
			if(args.Length > 1) {
				ww = args[1];
			}
		}catch(Exception ex) {
			Main.LogException(ex);
		}
	}

}
