using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShoesBackground : MonoBehaviour {

	/// <summary>
	/// Singleton instance
	/// </summary>
	public static ShoesBackground instance;
	/// <summary>
	/// Shoes scroll content with the back images of the shoes (loaded in editor)
	/// </summary>
	public GameObject scrollContent;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Gets the images method.
	/// </summary>
	/// <returns> Image of each child of scrollContent</returns>
	public Image[] getImages () {
		List<Image> images = new List<Image>();
		foreach(Transform g in scrollContent.transform) {
			images.Add(g.gameObject.GetComponent<Image>());
		}
		return images.ToArray();
	}
}
