/*
 * Forwards press, drag and scroll events received on this object to a CustomUIDraggablePanel,
 * which does the actual scrolling. Awake moves an older serialized panel reference over to the
 * draggable panel on that panel's object, adding one if it has none. Start then falls back to
 * searching parent objects, so events are dropped only while no panel has been found.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Drag Panel Contents")]
public class CustomUIDragPanelContents : MonoBehaviour
{
	public CustomUIDraggablePanel draggablePanel;

	// Obsolete
	[HideInInspector][SerializeField] protected UIPanel panel;

	/// <summary>
	/// Automatically find the scroll view.
	/// </summary>

	protected virtual void Awake ()
	{
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<CustomUIDraggablePanel>();
				if (draggablePanel == null) draggablePanel = panel.gameObject.AddComponent<CustomUIDraggablePanel>();
			}
			// Clearing the legacy field makes later Awake calls skip this migration.
			panel = null;
		}
	}

	/// <summary>
	/// Find the parent scroll view on start.
	/// </summary>

	protected virtual void Start ()
	{
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<CustomUIDraggablePanel>(gameObject);
	}

	/// <summary>
	/// Simple event listeners.
	/// </summary>

	public virtual void OnPress (bool pressed)
	{
		// Each handler forwards only while the component is enabled, its object is active and a
		// panel is assigned.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Press(pressed);
	}

	public virtual void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Drag();
	}

	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Scroll(delta);
	}
}
