// Stand-in for the UniWebView plug-in (a native web view over the game screen). There is no
// browser here: Load reads the page at url when it is a local file (a relative path is below the
// resource folder, as a page shipped with the game) or on this machine (127.0.0.1 / localhost) and
// raises OnLoadComplete with the outcome on a later frame; pages on other hosts are not fetched and
// fail to load. Show and Hide only set whether the view is shown; Text is the loaded page's text
// (what the host's screen shows of a shown view).
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public string url;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    public bool backButtonEnable = true;

    private bool shown;
    private bool transparent;
    private Task<string> loading;

    public bool Shown
    {
        get { return shown; }
    }

    /// <summary>The text of the loaded page, without its markup (null until a page loads).</summary>
    public string Text { get; private set; }

    public void SetTransparentBackground(bool transparent)
    {
        this.transparent = transparent;
    }

    public void CleanCache()
    {
    }

    public void Show()
    {
        shown = true;
    }

    public void Hide()
    {
        shown = false;
    }

    public void Load()
    {
        string target = url ?? string.Empty;
        loading = System.Threading.Tasks.Task.Run(() => Fetch(target));
    }

    void Update()
    {
        if (loading == null || !loading.IsCompleted)
        {
            return;
        }
        Task<string> done = loading;
        loading = null;
        string error = done.IsFaulted ? done.Exception.GetBaseException().Message : null;
        if (error == null)
        {
            Text = Regex.Replace(Regex.Replace(done.Result, "<head>.*?</head>|<[^>]*>", " ", RegexOptions.Singleline), "\\s+", " ").Trim();
        }
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, error == null, error);
        }
    }

    private static string Fetch(string address)
    {
        Uri uri;
        if (!Uri.TryCreate(address, UriKind.Absolute, out uri))
        {
            return File.ReadAllText(Path.Combine(Resources.RootPath, address));
        }
        if (uri.IsFile)
        {
            return File.ReadAllText(uri.LocalPath);
        }
        if (!uri.IsLoopback)
        {
            throw new InvalidOperationException("Cannot load " + address + ": only pages on this machine are loaded.");
        }
        using (HttpClient client = new HttpClient())
        {
            client.Timeout = TimeSpan.FromSeconds(10);
            return client.GetStringAsync(uri).Result;
        }
    }
}

public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

/// <summary>
/// A message a page sends by navigating to "uniwebview://path?args"; path is the part after the
/// scheme.
/// </summary>
public struct UniWebViewMessage
{
    public string path;
}
