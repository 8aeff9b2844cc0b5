/*
 * ChangeFont sets every Text under this object, inactive ones included, to the assigned font; a
 * null font changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontChanger : MonoBehaviour {

	public Font font;

	public void ChangeFont() {
		if (font != null) 
		{
			Text[] objText = GetComponentsInChildren<Text>(true);
			if(objText != null)
			{
				for(int i = 0; i < objText.Length; i++)
				{
					objText[i].font = font;
				}
			}

		}
	}


	// Use this for initialization
	void Start () {
		
	}
}
