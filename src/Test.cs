using UnityEngine;

[ExecuteInEditMode]
public class Test : MonoBehaviour {
	public Vector2 offset;
	// Update is called once per frame
	void Update () {
		// Runs in edit mode too, and writes to the shared material, so every object using it
		// scrolls.
		renderer.sharedMaterial.mainTextureOffset = offset;
	}
}
