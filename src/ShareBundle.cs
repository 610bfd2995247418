/*
 * Abstract component whose subclasses supply the objects to share. ShareTypes tags them and
 * defaults to one Texture entry.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ShareBundle : MonoBehaviour {

    public enum ShareType {
        Texture,
    }
    public ShareType[] ShareTypes = new ShareType[1];

    public abstract List<Object> GetSharedObjects();
}
