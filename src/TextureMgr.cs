/*
 * Deduplicates textures by name across renderers through one static, name-keyed cache. The Check
 * methods walk every renderer under a GameObject. For each property, they reuse the cached texture
 * when its name is already known, or register the renderer's texture when it is not. Attach loads
 * a texture from Resources under Material/MatCap and sets it, and Detach clears a property and
 * reports the removed texture's name. All access goes through renderer.material, which in Unity
 * gives the renderer its own material instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextureMgr {

    static readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

    public static void Check(GameObject go, string propertyName) {
        bool Repeat = false;
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        foreach(Renderer renderer in renderers) {
            bool b = CheckRepeating(renderer, propertyName);
            if(!Repeat)
                Repeat = b;
        }
    }

    public static void Check(GameObject go, string[] propertyNames) {
        bool Repeat = false;
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        foreach(Renderer renderer in renderers) {
            bool b = CheckRepeating(renderer, propertyNames);
            if(!Repeat)
                Repeat = b;
        }
    }

    public static bool Attach(GameObject go, string propertyName, string textureName) {
        Renderer renderer = go.GetComponentInChildren<Renderer>();
        // GetComponentInChildren takes the first renderer found, so only one renderer under go is
        // changed.
        if(!renderer || !renderer.material) {
            return false;
        }
        if(!renderer.material.HasProperty(propertyName)) {
            return false;
        }

        Texture texture;
        // On a cache miss the texture is loaded from Resources. Either way it is stored under its
        // own name, which can differ from textureName.
        if(!textures.TryGetValue(textureName, out texture)) {
            texture = Resources.Load<Texture>(string.Format("Material/MatCap/{0}", textureName));
        }

        if(texture != null) {
            textures[texture.name] = texture;
            renderer.material.SetTexture(propertyName, texture);
            return true;
        }

        return false;
    }

    public static bool Detach(Renderer renderer, string propertyName, out string detachName) {
        // detachName stays empty whenever false is returned.
        detachName = string.Empty;
        if(!renderer || !renderer.material) {
            return false;
        }
        if(!renderer.material.HasProperty(propertyName)) {
            return false;
        }
        Texture texture = renderer.material.GetTexture(propertyName);
        if(texture == null) {
            return false;
        }

        detachName = texture.name;
        renderer.material.SetTexture(propertyName, null);
        return true;
    }

    public static bool CheckRepeating(Renderer renderer, string propertyName) {
        if(!renderer || !renderer.material) {
            return false;
        }
        if(!renderer.material.HasProperty(propertyName)) {
            return false;
        }
        Texture texture = renderer.material.GetTexture(propertyName);
        if(texture == null) {
            return false;
        }
        Texture temp;
        // The name is the only key, so textures sharing a name resolve to whichever was cached
        // first. This overload returns true only when it swapped in a cached texture.
        if(textures.TryGetValue(texture.name, out temp)) {
            renderer.material.SetTexture(propertyName, temp);
            return true;
        } else {
            textures[texture.name] = texture;
        }
        return false;
    }

    /// <summary>
    /// Each listed property is handled on its own, and properties the material lacks or leaves
    /// empty are skipped. The result is true if any property was swapped.
    /// </summary>
    public static bool CheckRepeating(Renderer renderer, string[] propertyNames) {
        bool result = false;
        if(!renderer || !renderer.material) {
            return false;
        }
        foreach(string propertyName in propertyNames) {
            if(!renderer.material.HasProperty(propertyName)) {
                continue;
            }
            Texture texture = renderer.material.GetTexture(propertyName);
            if(texture == null) {
                continue;
            }
            Texture temp;
            if(textures.TryGetValue(texture.name, out temp)) {
                renderer.material.SetTexture(propertyName, temp);
                result = true;
            } else {
                textures[texture.name] = texture;
            }
        }
        return result;
    }
}
