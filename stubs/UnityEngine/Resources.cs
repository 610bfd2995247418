// Stand-in for Unity's UnityEngine.Resources, TextAsset, AssetBundle and WWW: assets are files below Resources.RootPath;
// a `.prefab` file is a view (a GameObject tree, one line a node: `<path below root>: <ComponentType> ...`, a word
// `field=value` after a type setting that component's serialized field, private ones too; an array of assets is their paths, comma-separated), any other
// file is a TextAsset. Art that is not there is a blank placeholder object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        static string rootPath;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder Load reads; by default the first `src/Resources` found walking up from the program's folder.</summary>
        public static string RootPath
        {
            get
            {
                if (rootPath == null)
                {
                    for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    {
                        string candidate = Path.Combine(d.FullName, "src", "Resources");
                        if (Directory.Exists(candidate))
                        {
                            rootPath = candidate;
                            break;
                        }
                    }
                }
                return rootPath;
            }
            set
            {
                rootPath = value;
                cache.Clear();
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = LoadFile(path);
            GameObject view = asset as GameObject;
            if (asset != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return view == null ? null : view.GetComponent(systemTypeInstance);
            }
            if (asset != null)
            {
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            }
            // Unity's Resources.Load returns null for a path it cannot find; here a placeholder
            // may come back instead.
            return Placeholder(path, systemTypeInstance);
        }

        // A missing asset: a blank GameObject for an untyped or GameObject load (models, effects), a blank object of
        // the engine's art types (Texture, Material, AudioClip...); null for components (views), text and other types.
        static Object Placeholder(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                Object blank;
                string key = "placeholder:" + path;
                if (!cache.TryGetValue(key, out blank))
                {
                    blank = new GameObject(Path.GetFileName(path), true);
                    cache[key] = blank;
                }
                return blank;
            }
            if (type.Assembly != typeof(Object).Assembly || typeof(Component).IsAssignableFrom(type) || type == typeof(TextAsset) || type.IsAbstract)
            {
                return null;
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileName(path);
            return o;
        }

        static Object LoadFile(string path)
        {
            Object asset;
            if (cache.TryGetValue(path, out asset) && asset)
            {
                return asset;
            }
            string file = FindFile(path);
            if (file == null)
            {
                return null;
            }
            if (file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
            {
                asset = LoadView(file);
            }
            else
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            cache[path] = asset;
            return asset;
        }

        static string FindFile(string path)
        {
            if (RootPath == null || string.IsNullOrEmpty(path))
            {
                return null;
            }
            string full = Path.Combine(RootPath, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string fallback = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                string stem = Path.GetFileNameWithoutExtension(f);
                if (stem == name)
                {
                    return f;
                }
                if (fallback == null && string.Equals(stem, name, StringComparison.OrdinalIgnoreCase))
                {
                    fallback = f;
                }
            }
            return fallback;
        }

        // Builds the view as an inactive asset outside the scene; Object.Instantiate copies it into the scene.
        static GameObject LoadView(string file)
        {
            GameObject root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                if (line.Length == 0 || line.StartsWith("#") || colon < 0)
                {
                    continue;
                }
                Transform node = root.transform;
                foreach (string part in line.Substring(0, colon).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Transform child = node.Find(part);
                    if (child == null)
                    {
                        child = new GameObject(part.Trim(), true).transform;
                        child.SetParent(node, false);
                    }
                    node = child;
                }
                Component last = null;
                foreach (string typeName in line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type type = EngineLoop.FindType(typeName);
                    string[] field = typeName.Split('=');
                    if (field.Length == 2 && last != null)
                    {
                        // a serialized value (public or [SerializeField]) of the component before it, as a scene file holds it
                        System.Reflection.FieldInfo f = ObjectCopier.SerializedFields(last.GetType()).Find(x => x.Name == field[0]);
                        if (f == null)
                        {
                            Debug.LogWarning("View " + file + ": no serialized field " + typeName);
                        }
                        else
                        {
                            f.SetValue(last, Parse(field[1], f.FieldType));
                        }
                    }
                    else if (type == null)
                    {
                        Debug.LogWarning("View " + file + ": unknown component type " + typeName);
                    }
                    else if (type != typeof(Transform))
                    {
                        last = node.gameObject.AddComponent(type);
                    }
                }
            }
            return root;
        }

        // A value as a scene file writes it: a number or a string, an enum's number, a struct as {x:0,y:0,...} (no spaces);
        // an array of assets (atlases...) their paths, comma-separated.
        static object Parse(string value, Type type)
        {
            if (type.IsArray)
            {
                string[] paths = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Array items = Array.CreateInstance(type.GetElementType(), paths.Length);
                for (int i = 0; i < paths.Length; i++)
                {
                    items.SetValue(Load(paths[i], type.GetElementType()), i);
                }
                return items;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (value.StartsWith("{"))
            {
                object o = Activator.CreateInstance(type);
                foreach (string pair in value.Trim('{', '}').Split(','))
                {
                    string[] kv = pair.Split(':');
                    System.Reflection.FieldInfo f = type.GetField(kv[0]);
                    f.SetValue(o, Parse(kv[1], f.FieldType));
                }
                return o;
            }
            return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only drops the asset from the cache so the next Load reads the file again; the object
        /// itself is not destroyed, unlike Unity, which frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> e in new List<KeyValuePair<string, Object>>(cache))
            {
                if (ReferenceEquals(e.Value, assetToUnload))
                {
                    cache.Remove(e.Key);
                }
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Finishes at once without freeing anything; Unity unloads the assets nothing
            // references and completes the operation later.
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset()
        {
            data = new byte[0];
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); }
        }

        // As in Unity, a text asset's string is its text.
        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
    }

    // Unity's asset bundles cannot be read here: a WWW gives no bundle (see WWW.assetBundle).
    public class AssetBundle : Object
    {
        public Object mainAsset
        {
            get { return null; }
        }

        public Object[] LoadAll()
        {
            return new Object[0];
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            AssetBundleRequest req = new AssetBundleRequest();
            req.Finish();
            return req;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset
        {
            get { return null; }
        }
    }

    /// <summary>A download: file:// URLs are read at once, http(s) URLs on this machine are fetched in the background,
    /// others fail.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> download;
        byte[] data;
        string failure;

        public WWW(string url) : this(url, null)
        {
        }

        // With postData an http(s) URL is posted to (form-encoded, as Unity does).
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    data = File.ReadAllBytes(url.Substring("file://".Length));
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
            }
            else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                if (!new Uri(url).IsLoopback)
                {
                    // this machine has no network: only addresses on it are fetched
                    failure = "Couldn't resolve host " + new Uri(url).Host;
                }
                else if (postData == null)
                {
                    download = http.GetByteArrayAsync(url);
                }
                else
                {
                    ByteArrayContent body = new ByteArrayContent(postData);
                    body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    download = http.PostAsync(url, body).ContinueWith(t =>
                    {
                        t.Result.EnsureSuccessStatusCode();
                        return t.Result.Content.ReadAsByteArrayAsync().Result;
                    });
                }
            }
            else
            {
                failure = "Couldn't open " + url;
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return download == null || download.IsCompleted; }
        }

        public float progress
        {
            // Jumps from 0 to 1 with nothing between; Unity reports the fraction downloaded so
            // far.
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get
            {
                Settle();
                return failure;
            }
        }

        public byte[] bytes
        {
            get
            {
                Settle();
                return data ?? new byte[0];
            }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); }
        }

        // Unity's bundle format is not read by the stand-in.
        public AssetBundle assetBundle
        {
            get { return null; }
        }

        void Settle()
        {
            if (download == null || data != null || failure != null || !download.IsCompleted)
            {
                return;
            }
            if (download.IsFaulted || download.IsCanceled)
            {
                Exception e = download.Exception == null ? null : download.Exception.GetBaseException();
                failure = e == null ? "canceled" : e.Message;
            }
            else
            {
                data = download.Result;
            }
        }

        /// <summary>
        /// Does nothing, so a background download keeps running; Unity's Dispose stops the
        /// download.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
