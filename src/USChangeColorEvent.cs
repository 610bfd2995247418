/*
 * Fades the alpha of a material color on the first renderer under the affected object, following a
 * curve, and restores the original color on stop or undo. FireEvent takes the renderer's shared
 * material and stores its current color, using the main color or the property named by
 * colorPropName. ProcessEvent writes the color field with the curve's clamped value as alpha. When
 * FireEvent fails, mat is null and later callbacks do nothing.
 */
using System;
using UnityEngine;

[USequencerEvent("Object/ChangeColor")]
[USequencerFriendlyName("ChangeColor")]
public class USChangeColorEvent : USEventBase
{
    public string colorPropName = string.Empty;
    public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1), new Keyframe(3, 1), new Keyframe(4, 0));

    public Color color = Color.black;

    Material mat;

    float currentCurveSampleTime;

    Color oldColor;

    public override void FireEvent()
    {
        try
        {
            if (!AffectedObject)
            {
                return;
            }

            Renderer render = AffectedObject.GetComponentInChildren<Renderer>();
            if (!render)
            {
                Main.LogError(string.Format("USFadeEvent:{0} 's AffectedObject:{1} has no renderer child", this.name, AffectedObject.name));
                return;
            }
            // sharedMaterial is the material asset itself, so every renderer using it shows the
            // change, and the change lasts until UndoEvent writes the saved color back.
            mat = render.sharedMaterial;
            if (!mat)
            {
                Main.LogError(string.Format("{0}丢失shader", AffectedObject.name));
                return;
            }
            if (string.IsNullOrEmpty(colorPropName))
            {
                // An empty colorPropName selects the material's main color, both here and when
                // writing.
                oldColor = mat.color;
            }
            else
            {
                oldColor = mat.GetColor(colorPropName);
            }
        }
        catch (Exception err)
        {
            Debug.LogException(err);
            mat = null;
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (!mat)
        {
            return;
        }
        currentCurveSampleTime = deltaTime;
        float colorValueA = fadeCurve.Evaluate(currentCurveSampleTime);
        // The RGB comes from the color field, not from the material. Only alpha follows the curve;
        // for example, the default curve gives 0.5 at 0.5 s.
        color.a = Mathf.Clamp(colorValueA, 0, 1);
        if (string.IsNullOrEmpty(colorPropName))
        {
            mat.color = color;
        }
        else
        {
            mat.SetColor(colorPropName, color);
        }
    }

    public override void StopEvent()
    {
        UndoEvent();
    }

    public override void UndoEvent()
    {
        if (!mat)
        {
            return;
        }
        if (string.IsNullOrEmpty(colorPropName))
        {
            mat.color = oldColor;
        }
        else
        {
            mat.SetColor(colorPropName, oldColor);
        }
    }
}  
