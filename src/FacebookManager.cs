using UnityEngine;
using System.IO;
using Facebook;
using Facebook.MiniJSON;
using System.Collections.Generic;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour {

	public GameObject fbLoginButton;
	public Text description;
	/// <summary>
	/// If callBefore group permission call (if LoginCallback called multiple times)
	/// </summary>
	bool isAlreadyCallGetPermisson = false;

	string imageDescription;
	void Start() {
		FB.Init(SetInit, OnHideUnity);
		// The key's presence alone means the login reward was already paid.
		if (PlayerPrefs.HasKey ("FBLogged")) {
			fbLoginButton.SetActive(false);
		}
	}

	#region Login
	public void LogInToFacebook() {
		FB.Login (string.Empty, afterLoginReward);
	}
	void afterLoginReward(FBResult r) {
		if(FB.IsLoggedIn) {
			CoinsManager.instance.fbLoginReward();
			PlayerPrefs.SetString("FBLogged", string.Empty);
			PlayerPrefs.Save();
			fbLoginButton.SetActive(false);
		} else {
			Debug.Log("User cancelled login");
		}
	}


	void SetInit() {
		enabled = true; // "enabled" is a property inherited from MonoBehaviour

		if (FB.IsLoggedIn) {
			Debug.Log ("Already logged in");
		} 

	}
	
	void OnHideUnity(bool isGameShown) {
		Debug.Log("OnHideUnity");
		if (!isGameShown) {
			Time.timeScale = 0; // pause the game - we will need to hide
		} else {
			Time.timeScale = 1; // resume the game - we're getting focus again
		}
	}
	#endregion
	/// <summary>
    /// Called from button, we are checking if user is logged in
	/// if is loged we check for permision, else we need to get ask him to login and get permission
    /// </summary>
    public void PostImage() {
		if(FB.IsLoggedIn) {
			FB.API("/me/permissions", HttpMethod.GET, response => { 
				if(response.Error != null) {
					return;
				}
				var dict = Json.Deserialize(response.Text) as Dictionary<string, object>;
				
				bool isPermissionMissing = true;
				// Only publish_actions matters; granted uploads, otherwise a single extra login is
				// asked for.
				foreach (Dictionary<string, object> perm in (List<object>) dict["data"]) {
					if(perm["permission"].ToString() == "publish_actions") {
						if(perm["status"].ToString() == "granted") {
							UploadPhotoOnFacebook();
						} else {	
							// The flag toggles so a second refusal stops the PostImage and
							// afterLogin loop instead of asking forever.
							if(!isAlreadyCallGetPermisson) {
								isAlreadyCallGetPermisson = true;
								FB.Login("publish_actions", afterLogin);
							}
							else {
								isAlreadyCallGetPermisson = false;
							}
						}

						isPermissionMissing = false;
						break;
					}
				}

				// If the permission is absent from the list, publish_actions is requested once as
				// well.
				if(isPermissionMissing && !isAlreadyCallGetPermisson) {
					isAlreadyCallGetPermisson = true;
					FB.Login("publish_actions", afterLogin);
				}
				else if(isPermissionMissing) {
					isAlreadyCallGetPermisson = false;
				}
			});
		} else {
			FB.Login("email", afterLogin);
		}
    }
	
	/// <summary>
	/// Login callback. On success posts the image, else shows the error
	/// </summary>
	/// <param name="result">Normally, result (FBResult) contains some information.</param>
	void afterLogin(FBResult result) {
		Debug.Log("LoginCallback");

		//if result is not have error
		if (result.Error == null) 
		{
			// A successful login reruns the whole permission check.
			PostImage();
		} else {
			Debug.Log("Login error: " + result.Error);
			// The alert needs the Android activity's ShowAlert; on other platforms this goes to
			// the catch.
			try {
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
						jo.Call("ShowAlert", result.Error.ToString());
					}
				}
			} catch {
				Debug.LogError("Error Contacting Android! for func: ShowAlert");
			} 
		}
	}
	
	#region Upload Photo
	
	void UploadPhotoOnFacebook() {
		// Expects the outfit already saved as temp.png in persistentDataPath; if the file is
		// absent this throws.
		byte[] img = File.ReadAllBytes (Path.Combine (Application.persistentDataPath, "temp.png"));
		WWWForm form = new WWWForm();
		//POST image to API
		form.AddField ("message", imageDescription);
		form.AddBinaryData("image", img, "DressUp2D.png");
		
		FB.API("me/photos", HttpMethod.POST, afterPost, form);  
		// The caption is cleared right after the request is sent, without waiting for its result.
		description.text = string.Empty;
		imageDescription = string.Empty;
	}
	
	void afterPost(FBResult result) { 
		string message = string.Empty;

		if (result.Error == null) {
			message = "Image posted!!!";
		} else {
			message = result.Error.ToString ();
		}

		try {
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
					jo.Call("ShowAlert", message);
				}
			}
		} catch {
			Debug.LogError("Error Contacting Android! for func: ShowAlert" + message);
		}
	}

	#endregion Upload Photo

	#region share

	public void ShareTo(string function) {
		switch (function) {
		case "ShareToFacebook":
			PostImage();
			break;
		case "ShareToInstagram":
		case "ShareToTwitter":
			Debug.Log("ShareTo: " + function);
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					// The case label is passed as the Java method name, so the activity needs
					// methods with these exact names.
					jo.Call(function, Application.persistentDataPath + "/temp.png", "Dress Up 2D");
				}
			}
			break;
		default:
			break;
		}
	}

	#endregion share

	public void SetDescription() {
		// Copied on edit so the caption survives until the upload runs.
		imageDescription = description.text;
	}
}
