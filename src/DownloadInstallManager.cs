/*
 * Offers each URL in arrDownloadInstall once. DownloadInstall marks the first URL with no
 * PlayerPrefs key, sets a pending "DownLoadInstall" flag and opens the URL. When the app resumes,
 * OnApplicationPause pays the reward and hides the button once no URLs remain.
 */
using UnityEngine;

public class DownloadInstallManager : MonoBehaviour 
{
	public static DownloadInstallManager instance;
	public GameObject downloadInstall;

	public string[] arrDownloadInstall;

	public void DownloadInstall()
	{
		string url = GetUrlDownloadInstall ();
		if(url != "null")
		{
			Debug.Log("Otvara url " + url);

			PlayerPrefs.SetInt(url, 1);
			PlayerPrefs.SetInt ("DownLoadInstall", 1);
			PlayerPrefs.Save();
			
			Application.OpenURL(url);
		} else
		{
			downloadInstall.SetActive(false);
		}
	}

	public string GetUrlDownloadInstall()
	{
		foreach (string str in arrDownloadInstall) {
			if(!PlayerPrefs.HasKey(str))
			{
				return str;
			}
		}
		
		// The "null" string is the value both callers check for, and "DowloadLimit" lets Awake
		// hide the button on later launches.
		PlayerPrefs.SetInt ("DowloadLimit", 1);
		PlayerPrefs.Save();
		return "null";
	}
	void Awake()
	{
		instance = this;
		if (PlayerPrefs.HasKey ("DowloadLimit")) {
			downloadInstall.SetActive(false);
		}
	}

	void OnApplicationPause(bool pauseStatus) 
	{
		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Usao sam u pause application");
		if(!pauseStatus && PlayerPrefs.HasKey("DownLoadInstall") && PlayerPrefs.GetInt("DownLoadInstall") == 1)
		{
			Debug.Log("Nagrada");
			CoinsManager.instance.downloadInstallReward();
			string url = GetUrlDownloadInstall ();
			if(url == "null")
			{
				downloadInstall.SetActive(false);
			}

			// Clearing the flag stops later resumes from paying the reward again.
			PlayerPrefs.SetInt("DownLoadInstall", 0);
			PlayerPrefs.Save();
		}
	}
}
