using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GirlClass : MonoBehaviour {

	/// <summary>
	/// Singleton instance
	/// </summary>
	public static GirlClass instance;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Gets the Image of each direct child of obj
	/// </summary>
	public Image[] getImages (GameObject obj, Image[] images) {
		List<Image> list = new List<Image>();
		foreach(Transform g in obj.transform) {
			list.Add(g.gameObject.GetComponent<Image>());
		}
		return list.ToArray();
	}

	/// <summary>
	/// Puts the last makeup made real (PlayerPrefs "MakeUp", key "name color") back on the girl
	/// </summary>
	public void lastDesign () {
		if (!PlayerPrefs.HasKey ("MakeUp")) {
			return;
		}
		string key = PlayerPrefs.GetString ("MakeUp");
		Image makeUp = ObjectContainer.instance.makeUpContainer.GetComponent<Image>();
		foreach (GameObject scroll in CenaManager.instance.scrolls) {
			foreach (Image thumbnail in scroll.GetComponentsInChildren<Image>(true)) {
				if (thumbnail.sprite != null && thumbnail.sprite.name + " " + thumbnail.color.ToString() == key) {
					makeUp.sprite = thumbnail.sprite;
					makeUp.color = thumbnail.color;
				}
			}
		}
	}
}
