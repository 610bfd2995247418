/*
 * Replaces a scene model with a lightweight placeholder and later swaps the pooled model back in.
 * SaveAsset copies transform, package, resource name and lightmap data onto a new object whose
 * name has a leading underscore, and tags the original EditorOnly. LoadAsset, run on that
 * placeholder, spawns the model and copies the stored data onto it.
 */
using System;
using UnityEngine;

public class ModelAsset : BaseAsset
{
	public Vector4 veclightmapUV_;

	/// <summary>
	/// -1 means no lightmap data was saved, so LoadAsset leaves the spawned renderer's lightmap
	/// alone.
	/// </summary>
	public int ilightmapIndex_ = -1;

	public override void SaveAsset()
	{
		GameObject gameObject = new GameObject(string.Format("_{0}", new object[]
		{
			base.name
		}));
		ModelAsset modelAsset = Utils.SafeGetComponent<ModelAsset>(gameObject);
		modelAsset.tag = "temp";
		base.gameObject.tag = "EditorOnly";
		modelAsset.transform.parent = base.transform.parent;
		modelAsset.transform.position = base.transform.position;
		modelAsset.transform.rotation = base.transform.rotation;
		modelAsset.transform.localScale = base.transform.localScale;
		modelAsset.package = this.package;
		modelAsset.resName = this.resName;
		if (base.renderer)
		{
			modelAsset.ilightmapIndex_ = base.renderer.lightmapIndex;
			modelAsset.veclightmapUV_ = base.renderer.lightmapTilingOffset;
		}
	}

	public override void LoadAsset(Action<string> cb)
	{
		// With no package there is nothing to spawn, so the callback fires at once.
		if (string.IsNullOrEmpty(this.package))
		{
			cb(this.package);
			return;
		}
		ResourceMgr.Instance.SpawnByPool(this.package, this.resName, delegate(GameObject go)
		{
			if (!go)
			{
				Main.LogError("Load Asset:{0}:{1} failed!", new object[]
				{
					this.package,
					this.resName
				});
				cb(this.package);
				return;
			}
			try
			{
				ModelAsset component = go.GetComponent<ModelAsset>();
				if (component != null)
				{
					UnityEngine.Object.Destroy(component);
				}
				// Unity reports a destroyed component as null, so this catches a placeholder
				// removed while loading.
				if (this == null || string.IsNullOrEmpty(base.name))
				{
					UnityEngine.Object.Destroy(go);
					cb(this.package);
				}
				else
				{
					// Strips the underscore SaveAsset added, e.g. "_Tower" becomes "Tower".
					go.name = base.name.Substring(1, base.name.Length - 1);
					go.transform.parent = base.transform.parent;
					go.transform.position = base.transform.position;
					go.transform.rotation = base.transform.rotation;
					go.transform.localScale = base.transform.localScale;
					if (this.ilightmapIndex_ != -1)
					{
						go.renderer.lightmapIndex = this.ilightmapIndex_;
						go.renderer.lightmapTilingOffset = this.veclightmapUV_;
					}
					cb(this.package);
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			catch (Exception ex)
			{
				Main.LogException(ex);
				cb(this.package);
			}
		}, GamePoolType.Building, false, false);
	}
}
