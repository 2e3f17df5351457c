/*
 * Opens the configured page in the in-app browser with a fixed title, and clears the browser
 * cache, through two public handlers that UI buttons can call.
 */
using UnityEngine;

public class BrowserOpener : MonoBehaviour {

	public string pageToOpen = "http://www.google.com";

	public void OnButtonClicked()
	{
		// A new options object is built on each click: the title is fixed text, and the URL is not
		// shown in place of the title.
		InAppBrowser.DisplayOptions options = new InAppBrowser.DisplayOptions();
		options.displayURLAsPageTitle = false;
		options.pageTitle = "InAppBrowser example";
		InAppBrowser.OpenURL(pageToOpen,options);
	}

	//OnClearCache button:
	public void OnClearCacheClicked()
	{
		InAppBrowser.ClearCache();
	}
}
