/*
 * A debug screen of immediate-mode GUI buttons that exercise TwitterSNS. The buttons post text, a
 * screenshot or a downloaded image, follow a user, log in and out, and check the login state.
 * Pressing Escape quits the application.
 */
using UnityEngine;


public class TwitterSNSTest : MonoBehaviour {

	private float _buttonWidth;
	private float _buttonHeight = 60.0f;

	void Awake() {
		// Three equal columns fit across the shorter screen side with four 10-pixel gaps. On a
		// 480-pixel side, each button is (480 - 40) / 3 ≈ 146.7 pixels wide.
		_buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40) / 3.0f;
	}

	void OnGUI() {

        // Rows start at y 10, 80 and 150, which leaves 10 pixels between the 60-pixel buttons.
        // GUI.Button returns true on the frame it is clicked.
        if(GUI.Button(new Rect(10, 10, _buttonWidth, _buttonHeight), "Post Message\n(Without Link)"))
		{
            // Random.value makes each posted test text differ from the last.
            TwitterSNS.Instance().PostMessage("This is a test message. (TEST MSGID: " + Random.value + ")");
		}

        if(GUI.Button(new Rect(20 + _buttonWidth, 10, _buttonWidth, _buttonHeight), "Post Message\n(With Link)"))
		{
            TwitterSNS.Instance().PostMessage("Cool unity3d plugins here. (TEST MSGID: " + Random.value + ")", "http://www.neatplug.com");
		}

        if(GUI.Button(new Rect(30 + 2 * _buttonWidth, 10, _buttonWidth, _buttonHeight), "Post ScreenShot"))
		{
			TwitterSNS.Instance ().PostScreenShot("ScreenShot Description");
		}

        if(GUI.Button(new Rect(10, 80, _buttonWidth, _buttonHeight), "Post Image"))
		{
			StartCoroutine(LoadImageFromWeb("http://www.neatplug.com/img/neatplug-app-icon.png"));
		}

		if(GUI.Button(new Rect(20 + _buttonWidth, 80, _buttonWidth, _buttonHeight), "Follow User"))
		{
			TwitterSNS.Instance().FollowUser("neatplug");
		}

		if(GUI.Button(new Rect(30 + 2 * _buttonWidth, 80, _buttonWidth, _buttonHeight), "Login"))
		{
			TwitterSNS.Instance().Login();
		}



		if(GUI.Button(new Rect(10, 150, _buttonWidth, _buttonHeight), "Logout"))
		{
			TwitterSNS.Instance().Logout();
		}

		if(GUI.Button(new Rect(20 + _buttonWidth, 150, _buttonWidth, _buttonHeight), "Is User Logged In?"))
		{
            Debug.Log("TwitterSNS.Instance().IsUserLoggedIn(): " + TwitterSNS.Instance().IsUserLoggedIn());
		}
	}

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

	/// <summary>
	/// Waits until the download finishes, then posts the downloaded bytes as the image.
	/// </summary>
	System.Collections.IEnumerator LoadImageFromWeb(string url)
	{
        WWW www = new WWW(url);

		yield return www;

		byte[] imgBytes = www.bytes;

		TwitterSNS.Instance().PostImage(imgBytes, "Image description");
	}
}
