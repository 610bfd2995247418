/*
 * Every frame, in edit mode as well, this writes tile, offset and tint colour to the renderer's
 * shared material, so every object using that material changes too.
 */
using UnityEngine;

/// <summary>
/// 把这个脚本绑定在带材质的物体上，用于控制贴图的平铺、偏移和_TintColor颜色
/// </summary>
[ExecuteInEditMode]
public class UV : MonoBehaviour
{
    public Vector2 tile = Vector2.one;
    public Vector2 offset = Vector2.zero;
    public Color color = Color.white;

    private void Update()
    {
        SetMaterialColor(color);
    }

    private void SetMaterialColor(Color _color)
    {
        Material material = renderer.sharedMaterial;
        if (material)
        {
            material.mainTextureOffset = offset;
            material.mainTextureScale = tile;
            material.SetColor("_TintColor", _color);
        }
    }

    public void Reset(Color _color)
    {
        // The next Update writes the color field again, so a colour set here only lasts until
        // then.
        SetMaterialColor(_color);
    }
}
