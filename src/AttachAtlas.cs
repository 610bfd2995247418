/*
 * On start, swaps the sprite's atlas for the DynamicAtlas atlas of the same name, if one is found.
 */
using UnityEngine;

public class AttachAtlas : MonoBehaviour
{
	void Start ()
	{
		UISprite sprite = GetComponent<UISprite>();
		UIAtlas atlas = UIManager.Instance().GetComponent<DynamicAtlas>().GetAtlas(sprite.atlas.name);
		if (atlas != null) {
			sprite.atlas = atlas;
		}
	}
}
