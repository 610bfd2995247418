/*
 * Animates a focus overlay: a background quad seen by a child camera is placed at a viewport
 * point, and its material's alpha and a size vector are tweened. Awake caches the BG child, its
 * material, its original colour and the child camera, then deactivates the object. Focus
 * reactivates the object, moves the quad and sets the target size. FocusEnabled starts an iTween
 * from 0 to 1 or from 1 to 0, and its update callback lerps alpha and size together.
 */
using UnityEngine;

public class ScreenFocus : MonoBehaviour {
    public static ScreenFocus Instance { get; private set; }
    Transform BG;
    Camera myCamera;
    Material mat;
    Color color;
    iTween iTweenV;
    private bool focusEnabled;
    const int sizeScale = 10000; //大尺寸变小尺寸的倍率
    public float animTime = 1;
    Vector2 lastSize = Vector2.zero;
    Vector2 size = Vector2.zero;
    void Awake() {
        BG = transform.FindChild("BG");
        mat = BG.renderer.material;
        color = mat.GetColor("_Color");
        myCamera = transform.FindChild("Camera").camera;
        gameObject.SetActive(false);
        Instance = this;
    }

    /// <summary>
    /// 聚焦
    /// </summary>
    public void Focus(Vector2 viewport, Vector2 vSize) {
        gameObject.SetActive(true);
        Center = viewport;
        // vSize is scaled by screen width over 10000; for example, a width of 1280 with vSize
        // (500, 500) gives (64, 64).
        size = (float)Screen.width * vSize / sizeScale;
    }


    Vector2 Center {
        set {
            // Places the quad at viewport depth 2 through the child camera, then sets the local z
            // to -2, so only x and y come from the conversion.
            BG.position = myCamera.ViewportToWorldPoint(new Vector3(value.x, value.y, 2));
            BG.localPosition = new Vector3(BG.localPosition.x, BG.localPosition.y, -2);
        }
    }

    /// <summary>
    /// Shader设置大小
    /// </summary>
    Vector2 SetSize {
        set {
            Vector4 pos = new Vector4(0.5f, value.x, value.y, value.x);
            mat.SetVector("_Pos", pos);
        }
    }

    /// <summary>
    /// 聚焦开启与关闭
    /// </summary>
    public bool FocusEnabled {
        set {
            // Setting the same value again is ignored. Otherwise any running tween component is
            // destroyed first, so the old tween stops writing the material.
            if(focusEnabled == value)
                return;
            focusEnabled = value;
            if(iTweenV != null) {
                Destroy(iTweenV);
                iTweenV = null;
            }

            System.Action<iTween, object> callback = 
                 (iTween it, object val) => {
                     Color tempcolor = color;

                     // Alpha and size share one tween value: at 0.5 the alpha is half the original
                     // and the size is halfway from lastSize to size.
                     tempcolor.a = Mathf.Lerp(0, color.a, (float)val);
                     mat.SetColor("_Color", tempcolor);

                     //lerp为线性插值函数
                     SetSize = Vector2.Lerp(lastSize, size, (float)val);
                 };
            if(value) {
                iTweenV = iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                "time", animTime, "onupdate", callback, "looptype", iTween.LoopType.none));
            } else {
                iTweenV = iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,
                "time", animTime, "onupdate", callback, "looptype", iTween.LoopType.none));
            }
        }
    }
}
