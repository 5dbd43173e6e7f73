/*
 * Shares to Facebook by opening the web feed dialog in the browser. The app ID, a store link, a
 * picture, and the caller's name, caption and description go in as query parameters.
 */
using UnityEngine;

public class FacebookTest : MonoBehaviour {
    private const string _facebookURL = "http://www.facebook.com/dialog/feed";
    
    public string _facebookAppID     = "YOUR_FACEBOOK_APP_ID";
    public string _storeLinkAndroid  = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public string _storeLinkiOS      = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public string _androidPicture    = "https://cdn.example/app-icon.png";
    public string _iosPicture        = "https://cdn.example/app-icon.png";

    private void Start() {	
	}

    private void Update() {
    }

    /// <summary>
    /// The iOS link and picture are used on iOS, the Android ones elsewhere.
    /// </summary>
    public void ShareToFacebook(string nameParameter, string captionParameter, string descriptionParameter) {
        string link = Application.platform == RuntimePlatform.IPhonePlayer ? _storeLinkiOS : _storeLinkAndroid;
        string picture = Application.platform == RuntimePlatform.IPhonePlayer ? _iosPicture : _androidPicture;

        // Every value except the app ID is URL-escaped, so spaces or ampersands in captions and
        // links cannot break the query string; redirect_uri is where the dialog sends the browser
        // when it closes.
        string url = _facebookURL + "?app_id=" + _facebookAppID + "&link=" + WWW.EscapeURL(link) + "&picture=" +
            WWW.EscapeURL(picture) + "&name=" + WWW.EscapeURL(nameParameter) + "&caption=" + WWW.EscapeURL(captionParameter) + 
            "&description=" + WWW.EscapeURL(descriptionParameter) + "&redirect_uri=" + WWW.EscapeURL("https://www.facebook.com/");
        
        Application.OpenURL(url);
    }
}
