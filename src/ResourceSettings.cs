/*
 * Holds serialized resource-package settings. A ScriptableObject keeps a list of per-package
 * ResourceConfig entries and small string and integer slots, and the full-resource flag and the
 * version are read from those slots. At runtime entries are edited through resourceMap, which is
 * not serialized. Save copies the map's values back into resourceList so they persist, and the map
 * is not filled from the list here. Each ResourceConfig parses its two-part level string lazily
 * and keeps its size in the first slot of initData.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ResourceConfig {
    public int id;
    public string pkg;
    public int number = 0;
    public string strLevel;          // 模块等级（对应客户端版本号）
    /// <summary>
    /// Parsed cache of strLevel. It stays null until LevelArray parses successfully, so a bad
    /// string is parsed and logged again on each read.
    /// </summary>
    private int[] levelArray = null;
    public int version;             // 模块版本号（用于did更新）
    public System.Int32[] initData = new int[] { 0 };   // 数值数据（暂时只有模块大小）

    public int[] LevelArray {
        get {
            if(levelArray == null) {
                // strLevel must split on ';' into exactly two integers, e.g. "3;7" gives {3, 7}.
                // Any other count logs an error and returns null, and int.Parse throws on a
                // non-numeric part.
                string[] levelString = strLevel.SplitString(';');
                if(levelString != null && levelString.Length == 2) {

                    levelArray = new int[] { 0, 0 };
                    LevelArray[0] = int.Parse(levelString[0]);
                    LevelArray[1] = int.Parse(levelString[1]);

                } else {
                    Main.LogError("ResourceSettings==========level is error!!!!! pkg==" + pkg);
                }
            }
            return levelArray;
        }
    }

    /// <summary>
    /// Size aliases initData[0], so initData must have at least one element.
    /// </summary>
    public int Size {
        get {
            return initData[0];
        }
        set {
            initData[0] = value;
        }
    }
}

[Serializable]
public class ResourceSettings : ScriptableObject {
    public List<ResourceConfig> resourceList = new List<ResourceConfig>();
    public string[] strDatas = new string[5];
    public int[] numDatas = new int[5];



    [NonSerialized]
    public Dictionary<string, ResourceConfig> resourceMap = new Dictionary<string, ResourceConfig>();

    /// <summary>
    /// Reads numDatas[0] as a flag, where any positive value means full resource. The setter writes
    /// 1 only when given true and numDatas has more than one slot; otherwise it writes 0.
    /// </summary>
    public bool IsFullResource {
        get {
            return numDatas.Length > 0 && numDatas[0] > 0;
        }

        set {
            if(numDatas.Length > 1 && value) {
                numDatas[0] = 1;
            } else {
                numDatas[0] = 0;
            }
        }
    }

    /// <summary>
    /// 获取完整包资源设置里布局包的版本号作为记录下载资源包的版本号
    /// </summary>
    public int Version {
        get {
            try {
                int version = 0;
                // Folds the first three dot-separated parts of FullVersion into one number with
                // weights 100, 10 and 1, so "1.2.3" gives 123. Extra parts are ignored, and a
                // missing or non-numeric part makes it return -1.
                string[] strArr = FullVersion.Split('.');
                for(int i = 0; i < 3; i++) {
                    int iVersionChild = int.Parse(strArr[i]);
                    version += iVersionChild * (int)Math.Pow(10, 2 - i);
                }
                return version;
            } catch(Exception) {
                return -1;
            }

        }
    }

    /// <summary>
    /// 获取并设置版本号
    /// </summary>
    public string FullVersion {
        get {
            if(strDatas.Length > 0) {
                return strDatas[0];
            } else {
                return string.Empty;
            }
        }

        set {
            if(strDatas.Length > 0) {
                strDatas[0] = value.Trim();
            }
        }
    }
    

    /// <summary>
    /// Rebuilds resourceList from resourceMap, so entries that are in the list but not in the map
    /// are dropped. The order follows dictionary enumeration.
    /// </summary>
    public void Save() {
        resourceList.Clear();
        foreach(KeyValuePair<string, ResourceConfig> pair in resourceMap) {
            resourceList.Add(pair.Value);
        }
    }
}
