/*
 * Listens for messages from page JavaScript through the browser bridge, and answers the exact
 * message "ping" by running the configured script in the page.
 */
using UnityEngine;

public class JSExecute : MonoBehaviour {

	public string javaScriptCode = "alert('pong!')";
	
	void Start () 
	{
		InAppBrowserBridge iab = GameObject.FindObjectOfType<InAppBrowserBridge>();
		iab.onJSCallback.AddListener(OnMessageFromJS);
	}
	
	void OnMessageFromJS(string jsMessage)
	{
		if( jsMessage.Equals("ping") )
		{
			Debug.Log("Ping message received!");
			InAppBrowser.ExecuteJS(javaScriptCode);
		}
	}
}
