/*
 * Keeps a static, name-keyed cache of supported shaders and points the shared materials under a
 * GameObject at them. Each renderer is handled in its own try block, so an exception on one does
 * not stop the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShaderMgr {

    static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

    public static void Check(GameObject go) {
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        foreach(Renderer r in renderers) {
            try {
                if(!r) {
                    continue;
                }
                // Renderer.sharedMaterial uses the shared material without instantiating a copy.
                Shader s = r.sharedMaterial.shader;
                if(!s) {
                    continue;
                }
                Shader temp;
                // If the name is cached, the cached shader replaces this one. An uncached
                // supported shader becomes the cached entry. An unsupported one is replaced by
                // Shader.Find's result, but only if that result is supported.
                if(shaders.TryGetValue(s.name, out temp)) {
                    r.sharedMaterial.shader = temp;
                } else if(s.isSupported) {
                    shaders[s.name] = s;
                } else {
                    temp = Shader.Find(s.name);
                    if(temp != null && temp.isSupported) {
                        shaders[s.name] = temp;
                        r.sharedMaterial.shader = temp;
                    }
                }
            } catch(Exception ex) {
                Main.LogException(ex);
            }
        }
    }
}
