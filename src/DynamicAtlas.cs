/*
 * Keeps a list of UI atlases that can be looked up by name or used to set a sprite from whichever
 * atlas contains it. SetSprite keeps the sprite's current atlas if that atlas has the name.
 * Otherwise it switches to the first other atlas in array order that does, and leaves the sprite
 * untouched when none match.
 */
using UnityEngine;

public class DynamicAtlas : MonoBehaviour 
{
	public UIAtlas[] atlases;
	public bool ClearOnDestroy;

	void OnDestroy (){
		if(ClearOnDestroy)
		{
			foreach(UIAtlas atlas in atlases)
			{
				if(atlas)
					UnityEngine.Resources.UnloadAsset( atlas.texture);
			}
		}
	}
	public UIAtlas GetAtlas(string name){
		if(atlases == null){
			return null;
		}
		foreach(var a in atlases){
			if(a.name == name) return a;
		}
		return null;
	}
	/// <summary>
	/// 设置动态图集的精灵图
	/// </summary>
	/// <param name='sprite'>
	/// Sprite.
	/// </param>
	/// <param name='spriteName'>
	/// Sprite name.
	/// </param>
	public void SetSprite (UISprite sprite, string spriteName) {
		if (!sprite || string.IsNullOrEmpty(spriteName)) {
			return;
		}
		UIAtlas atlas = sprite.atlas;
		if (atlas) {
			UIAtlas.Sprite data = atlas.GetSprite(spriteName);
			if(data != null){
				sprite.spriteName = spriteName;
				return;
			}
		}
		foreach(var a in atlases){
			if(a == atlas) continue;
			var data = a.GetSprite(spriteName);
			if(data != null){
				sprite.atlas = a;
				sprite.spriteName = spriteName;
				return;
			}
		}
	}

	public void Init()
	{
	}

	public void UnInit()
	{
		foreach(var a in atlases){
			// Destroys the atlas objects themselves, so the array holds destroyed references
			// afterwards.
			Destroy( a);
		}
	}

}
