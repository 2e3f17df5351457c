// Stand-in for the In-App Browser plug-in: the browser is the host's, so each call is reported.
using System;
using UnityEngine;
using UnityEngine.Events;

public static class InAppBrowser
{
    public class DisplayOptions
    {
        public string pageTitle;
        public string backButtonText;
        public string barBackgroundColor;
        public bool displayURLAsPageTitle = true;
    }

    public static void OpenURL(string url, DisplayOptions options)
    {
        string title = options.displayURLAsPageTitle ? url : options.pageTitle;
        Debug.Log("Browser: open " + url + " (title \"" + title + "\", back button \"" + options.backButtonText + "\")");
    }

    public static void ClearCache()
    {
        Debug.Log("Browser: cache cleared");
    }

    public static void ExecuteJS(string scriptJS)
    {
        // This stub runs nothing, while the plug-in runs the script in the open page.
        Debug.Log("Browser: run script " + scriptJS);
    }
}

[Serializable]
public class BrowserJSCallback : UnityEvent<string> { }

public class InAppBrowserBridge : MonoBehaviour
{
    public BrowserJSCallback onJSCallback = new BrowserJSCallback();
}
