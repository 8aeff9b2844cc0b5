using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ClothesBackground : MonoBehaviour {
	
	#region Variables
//Public variables
	/// <summary>
	/// Singleton instance
	/// </summary>
	public static ClothesBackground instance;
	/// <summary>
	/// Veil GameObject (loaded in editor)
	/// </summary>
	public GameObject veil;
	/// <summary>
	/// Clothes panel in MainCloset scene (loaded in editor)
	/// </summary>
	public RectTransform frontPanel;
	/// <summary>
	/// Clothes panel in MainCloset scene which has all back images from all scrolls (loaded in editor)
	/// </summary>
	public RectTransform panel;
	
	/// <summary>
	/// Clothes scroll content
	/// </summary>
	public GameObject scrollContent;

//Private variables
	/// <summary>
	/// List of Images from all scrolls
	/// </summary>
	Image[] imagesVeil;
	/// <summary>
	/// Minimum of image num. (Images are ordered by anchoredPosition)
	/// </summary>
	int minImageNum;
	/// <summary>
	/// Minimum X part of panel position (camera view)
	/// </summary>
	int startPosition;
	
	#endregion Variables
	
	
	#region MonoBehaviour
	/// <summary>
	/// Sets singleton instance and gets all Image components on this object childs
	/// Also call ShellSort method, to sort list by anchoredPosition.x
	/// </summary>
	void Awake () {
		instance = this;
		
		ArrayList img = new ArrayList();
		// Only direct children are collected; a child without an Image adds a null that the sort
		// will then dereference.
		foreach(Transform g in scrollContent.transform)
		{
			img.Add(g.gameObject.GetComponent<Image>());
		}
		
		imagesVeil = new Image[img.Count];
		for (int i=0; i<imagesVeil.Length; i++) {
			imagesVeil[i] = (Image)img[i];
		}
		
		// Order is by anchoredPosition.x at Awake time, so later moves of the children do not
		// reorder the array.
		imagesVeil = shellSort (imagesVeil, imagesVeil.Length);
		// Stored once; Update later overwrites panel.anchoredPosition.
		startPosition = (int)panel.anchoredPosition.x;
	}
	
	/// <summary>
	/// Gets the images method.
	/// </summary>
	/// <returns> List of Image components</returns>
	public Image[] getImages (){
		return imagesVeil;
	}
	
	/// <summary>
	/// Algorithm for sorting list by anchoredPosition.x
	/// </summary>
	/// <returns>The sorted images.</returns>
	/// <param name="images">List of Images</param>
	/// <param name="array_size">Size of list</param>
	Image[] shellSort(Image[] images, int array_size)
	{
	  int i, j; Image temp;
	  // Gap sequence is 2 then 1, so the last pass is a plain insertion sort and the result is
	  // fully ordered.
	  int h = 2;
	  while (h > 0){
	    for (i = 0; i < array_size; i++)
	    {
	      j = i;
	      temp = images[i]; 
	 
	      while ((j >= h) && (images[j - h].rectTransform.anchoredPosition.x > temp.rectTransform.anchoredPosition.x))
	      {
	         images[j] = images[j - h];
	         j = j - h;
	      }
	      images[j] = temp;
	    }
	 
	    // Moves h from 2 to 1 to 0, which ends the loop after the gap 1 pass.
	    if (h / 2 != 0)
	      h = h / 2;
	    else if (h == 1)
	      h = 0;
	    else
	      h = 1;
	  }
	  
	  return images;
	}

	void Start () {

	}

	/// <summary>
	/// Veil should cover BackgroundImage of this GameObject
	/// </summary>
	void Update () {
		// Copied every frame so the back panel scrolls in step with the front panel.
		panel.anchoredPosition = frontPanel.anchoredPosition;

		//close veil
		if(!veil.GetComponent<Animator>().GetBool("IsOpen")) {
			GetComponent<Animator>().SetBool("IsOpen", false);
		}
	}
	
	#endregion MonoBehaviour

	/// <summary>
	/// Sets the position (camera view)
	/// </summary>
	/// <param name="position">Position from enumeration</param>
	public void setPosition(int position) {
		minImageNum = position;
	}
	/// <summary>
	/// Gets the back image.
	/// </summary>
	/// <returns>Image which is on left of panel. It should be on front of all veils (images)</returns>
	public Image getBackImage() {
		// minImageNum must be a valid index into the sorted array, or this throws.
		return imagesVeil[minImageNum];
	}
}
