// Stand-in for Unity's UnityEngine.Application, Debug, PlayerPrefs, Screen, Input, Security and Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static readonly List<string> levels = new List<string>();
        static string data;
        internal static LogCallback logCallback;

        // WindowsPlayer: a non-editor platform on which the code takes its plain paths: ResourceMgr.GetBundle builds a
        // file:// URL below streamingAssetsPath (the other platforms get an Android jar: URL), and
        // CNetworkManager.Crossdomain fetches no socket policy (only the web player does).
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsPlayer; }
        }

        /// <summary>The player's data folder; settable, by default "Data" beside the program.</summary>
        public static string dataPath
        {
            get { return data ?? Path.Combine(AppContext.BaseDirectory, "Data").Replace('\\', '/'); }
            set { data = value; }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return QueueLevel(levelName, LevelIndex(levelName), false);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return QueueLevel(LevelName(index), index, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return QueueLevel(levelName, LevelIndex(levelName), true);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(int index)
        {
            return QueueLevel(LevelName(index), index, true);
        }

        /// <summary>Sends OnApplicationQuit to every live behaviour (the host calls it when it stops).</summary>
        public static void Quit()
        {
            EngineLoop.SendToAll("OnApplicationQuit", null);
        }

        // The scenes are not written: loading one gives an empty scene (done at the start of the next frame).
        static AsyncOperation QueueLevel(string name, int index, bool additive)
        {
            AsyncOperation op = new AsyncOperation { levelName = name, levelIndex = index, additive = additive, progress = 0.9f };
            EngineLoop.QueueLevelLoad(op);
            return op;
        }

        // Scene indices as a build would number them: 0 is the boot scene, the others in the order first loaded.
        static int LevelIndex(string name)
        {
            int i = levels.IndexOf(name);
            if (i < 0)
            {
                levels.Add(name);
                i = levels.Count;
            }
            else
            {
                i++;
            }
            return i;
        }

        static string LevelName(int index)
        {
            return index >= 1 && index <= levels.Count ? levels[index - 1] : "Level" + index;
        }

        internal static void Reset()
        {
            logCallback = null;
            levels.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message, null);
        }

        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message, null);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, null);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message, null);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, null);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message, null);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        // Written to the standard error stream, so the host's standard output stays its own.
        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text + (stackTrace == null ? "" : "\n" + stackTrace));
            Application.LogCallback callback = Application.logCallback;
            if (callback != null)
            {
                callback(text, stackTrace ?? "", type);
            }
        }
    }

    /// <summary>Player preferences kept in a text file in FolderPath (settable; by default a folder in the temp dir).</summary>
    public static class PlayerPrefs
    {
        static string folder = Path.Combine(Path.GetTempPath(), "unity-playerprefs");
        static Dictionary<string, string> values;

        public static string FolderPath
        {
            get { return folder; }
            set
            {
                folder = value;
                values = null;
            }
        }

        static string FilePath
        {
            get { return Path.Combine(folder, "playerprefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return values;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int v;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> e in Values)
            {
                lines.Add(Escape(e.Key) + "\t" + Escape(e.Value));
            }
            File.WriteAllLines(FilePath, lines, new UTF8Encoding(false));
        }

        internal static void Reload()
        {
            values = null;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        F1 = 282
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// No keyboard, mouse or touch here: the host delivers clicks through the UI, and reports a tap's
    /// mouse button (Tap) and a key of the device (Press) as the engine does in the frames after.
    /// </summary>
    public static class Input
    {
        static int tapFrame = -10;
        static int keyFrame = -10;
        static KeyCode pressedKey;

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        /// <summary>A tap in this frame: the left button is down in the next frame and up in the one after.</summary>
        public static void Tap()
        {
            tapFrame = Time.frameCount;
        }

        /// <summary>A key pressed in this frame: down in the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pressedKey = key;
            keyFrame = Time.frameCount;
        }

        internal static void Reset()
        {
            tapFrame = keyFrame = -10;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == pressedKey && Time.frameCount == keyFrame + 1;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Time.frameCount == tapFrame + 1;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Time.frameCount == tapFrame + 2;
        }
    }

    public sealed class Security
    {
        // Only the web player needs a socket policy; elsewhere every connection is allowed.
        public static bool PrefetchSocketPolicy(string ip, int atPort, int timeout)
        {
            return true;
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    public enum FullScreenMovieScalingMode
    {
        None,
        AspectFit,
        AspectFill,
        Fill
    }

    public class Handheld
    {
        // No movie playback: the movie ends at once.
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
        }
    }
}
