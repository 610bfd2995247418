/*
 * Shows one web page at a time in a UniWebView added to this singleton's GameObject. Open tears
 * down any current view, then builds a new one with a transparent background, the given insets,
 * the back button off and its cache cleared, before showing it and loading the URL. The page
 * closes the view by sending a message whose path is close.
 */
using UnityEngine;

public class WebManager : MonoSingleton<WebManager> {

    private UniWebView mWebView;

    protected override void Init()
    {
        
    }

    public void Open(string url,UniWebViewEdgeInsets posInsets)
    {
        if (mWebView != null)
        {
            Close();
        }

        mWebView = gameObject.AddComponent<UniWebView>();
        mWebView.OnLoadComplete += OnLoadComplete;
        mWebView.OnReceivedMessage += OnReceivedMessage;
        mWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
        mWebView.SetTransparentBackground(true);
        mWebView.insets = posInsets;
        mWebView.backButtonEnable = false;
        mWebView.url = url;
        mWebView.CleanCache();
        mWebView.Show();
        mWebView.Load();
    }

    public void Close()
    {
        mWebView.Hide();
        // Unity defers Destroy to the end of the frame, so the handlers can still be removed from
        // the component afterwards.
        Destroy(mWebView);
        mWebView.OnReceivedMessage -= OnReceivedMessage;
        mWebView.OnLoadComplete -= OnLoadComplete;
        mWebView.OnWebViewShouldClose -= OnWebViewShouldClose;
        mWebView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
        mWebView = null;
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        
        if (string.Equals(message.path, "close"))
        {
            Close();
        }
    }

    bool OnWebViewShouldClose(UniWebView webView)
    {
        Close();
        return true;
    }

    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("JavaScript call finished");
    }

}
