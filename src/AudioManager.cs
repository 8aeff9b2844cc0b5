using UnityEngine;

public class AudioManager : MonoBehaviour {

	public GameObject audioOff;
	static GameObject click;
	static GameObject shutter;
	static GameObject addMoney;
	static GameObject buy;
	static GameObject popout;
	/// <summary>
	/// Finds sound objects, reads sound setting from PlayerPrefs (default on)
	/// and sets AudioListener volume accordingly
	/// </summary>
	void Start(){
		// Lookups run once in Start; a sound object missing from the scene stays null and its Play
		// method silently does nothing.
		click = GameObject.Find ("SoundClick");
		shutter = GameObject.Find ("SoundShutter");
		buy = GameObject.Find ("SoundBuy");
		addMoney = GameObject.Find ("SoundAddMoney");
		popout = GameObject.Find ("SoundPopout");
		// A missing "Audio" key counts as 1, so sound starts on for a new install.
		if (PlayerPrefs.GetInt ("Audio", 1) == 0) {
			AudioListener.volume = 0;
			audioOff.SetActive (true);
		} else {
			AudioListener.volume = 1;
			audioOff.SetActive (false);
		}
	}

	/// <summary>
	/// Controls sound, if sound is on in PlayerPrefs than turn off and vice versa
	/// Also update PlayerPrefs with new value
	/// </summary>
	public void toggleAudio() {	
		if (PlayerPrefs.GetInt ("Audio", 1) == 0) {
			PlayerPrefs.SetInt ("Audio", 1);
			PlayerPrefs.Save();
			AudioListener.volume = 1;
			audioOff.SetActive (false);
		} else {
			PlayerPrefs.SetInt("Audio", 0);
			PlayerPrefs.Save();
			AudioListener.volume = 0;
			audioOff.SetActive(true);
		}
	}

	/// <summary>
	/// Static so any script can play sounds without a reference; each call re-checks for a null
	/// object or missing AudioSource.
	/// </summary>
	public static void PlayClick(){
		if (click != null && click.GetComponent<AudioSource> () != null) {
			click.GetComponent<AudioSource>().Play();
		}
	}
	public static void PlayShutter(){
		if (shutter != null && shutter.GetComponent<AudioSource> () != null) {
			shutter.GetComponent<AudioSource>().Play();
		}
	}
	public static void PlayBuy(){
		if (buy != null && buy.GetComponent<AudioSource> () != null) {
			buy.GetComponent<AudioSource>().Play();
		}
	}
	public static void PlayPopout(){
		if (popout != null && popout.GetComponent<AudioSource> () != null) {
			popout.GetComponent<AudioSource>().Play();
		}
	}
	public static void PlayAddMoney(){
		if (addMoney != null && addMoney.GetComponent<AudioSource> () != null) {
			addMoney.GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// Called when clicked on thumbnail, plays click sound
	/// </summary>
	public void PlayThumbnail(){
		PlayClick ();
	}


}
