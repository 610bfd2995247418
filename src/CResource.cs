/*
 * Wraps one WWW download of an asset bundle and exposes its done state, progress and main asset.
 * OnComplete fires when a request that has already finished without error is assigned.
 */
using System;
using UnityEngine;

public class CResource {
    public string RelativePath {
        get;
        set;
    }
    public bool IsLoading {
        get;
        internal set;
    }
    public bool IsDone {
        get {
            // False until a request has been assigned.
            if(www == null)
                return false;
            return www.isDone;
        }
    }

    internal WWW www;
    internal AssetBundle mainAsset;

    public System.Action<UnityEngine.Object, EResult> OnComplete;
    public System.Action<float> OnProgressUpdate;

    public WWW WWW_ {
        get { return www; }
        set {
            // A null assignment is ignored and the current request is kept. OnComplete fires only
            // here, and only if the request is already done without error at the moment it is
            // assigned.
            if(value != null) {
                www = value;
                if(www.isDone && www.error == null) {
                    if(OnComplete != null)
                        OnComplete(www.assetBundle.mainAsset, EResult.EN_RET_SUCCESS);
                }
            }
        }
    }
    public UnityEngine.Object MainAsset_ {
        get {
            if(IsDone == true) {
                return www.assetBundle.mainAsset;
            }
            return null;
        }
    }
    public float Progress {
        get {
            float assetBundlesValue = 1;
            // Dividing by 1 leaves the download progress unchanged, so the result runs from 0 to
            // 1.
            float downloadProgress = www.progress;
            return downloadProgress / assetBundlesValue ;
        }
    }

    public WWW MainWWW {
        get { return www; }
    }
}
