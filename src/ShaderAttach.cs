/*
 * Swaps in a shader found by name during Awake, applying it to the renderer's shared material or,
 * failing that, to a UISprite's material. The component then removes itself in Start.
 */
using UnityEngine;

public class ShaderAttach : MonoBehaviour {

    public string path;

    void Awake() {
        if(string.IsNullOrEmpty(path)) {
            Main.Log("Invalid Shader Attach Component In GameObject. {0}", name);
            return;
        }
        Shader s = Shader.Find(path);
        if(s == null) {
            Main.LogError("Can't find the shader : {0}. GameObject. {1}", path, name);
            return;
        }
        if(!s.isSupported) {
            Main.LogError("Unsupported shader : {0}. GameObject. {1}", path, name);
            return;
        }

        if(gameObject.renderer && gameObject.renderer.sharedMaterial) {
            // Changing the shared material affects every renderer that uses that material.
            gameObject.renderer.sharedMaterial.shader = s;
            return;
        }
        UISprite sprite = gameObject.GetComponent<UISprite>();
        if(sprite != null && sprite.material != null) {
            sprite.material.shader = s;
            return;
        }

    }

    void Start() {
        // The component is one-shot: after the swap in Awake, it destroys itself in Start.
        ShaderAttach sa = transform.GetComponent<ShaderAttach>();
        if(sa) {
            Destroy(sa);
        }
    }
}
