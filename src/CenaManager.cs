using UnityEngine;
using UnityEngine.UI;

public class CenaManager : MonoBehaviour {
	/// <summary> 
	/// Instance of object
	/// </summary>
	public static CenaManager instance;

	/// <summary>
	/// Prices for all parts
	/// </summary>
	public int shoes;
	public int bottom;
	public int tshirt;
	public int dresses;
	public int necklace;
	public int hairstyle;
	public int makeUp;
	public int bracelets;
	public int belts;
	public int earings;
	public int glasses;
	public int hairAcces;
	public int purses;

	/// <summary>
	/// All scroll views
	/// </summary>
	public GameObject[] scrolls;

	/// <summary>
	/// Starting coins for coinsmanager and get/set price
	/// </summary>
	public int startingCoins;

	/// <summary>
	/// For Menu scene
	/// </summary>
	public int rewardVisit;
	public int rewardDownload;
	public int rewardFacebook;

	public Text visitText;
	public Text downloadText;
	public Text facebookText;

	/// <summary>
	/// Other scripts read instance in their Start, so it must be set here in Awake, before any
	/// Start runs.
	/// </summary>
	void Awake(){
		instance = this;
		SetPriceInScrolls ();
		SetRewards ();
	}

	/// <summary>
	/// Set reward text labels data
	/// </summary>
	void SetRewards(){
		visitText.text = rewardVisit.ToString();
		downloadText.text = rewardDownload.ToString();
		facebookText.text = rewardFacebook.ToString();
	}

	/// <summary>
	/// Sets text for prices in each scroll view (panel)
	/// </summary>
	void SetPriceInScrolls() {
		// Every Text under a panel, including inactive ones, gets the panel's single price, so
		// each item text in a category shows the same number.
		for (int i=0; i<scrolls.Length; i++) {
			//za svako dijete u svakoj skroliboj
			Text[] childrenText = scrolls[i].GetComponentsInChildren<Text>(true);

			if(childrenText != null) {
				for(int j=0; j < childrenText.Length; j++) {
					// Panel names must match these strings exactly; an unlisted name keeps its
					// editor text.
					switch (scrolls [i].name) {
					case "HairstylePanel":
						childrenText [j].text = hairstyle.ToString ();
						break;
					case "BottomParts":
						childrenText [j].text = bottom.ToString ();
						break;
					case "Shoes":
						childrenText [j].text = shoes.ToString ();
						break;
					case "Dresses":
						childrenText [j].text = dresses.ToString ();
						break;
					case "Belts":
						childrenText [j].text = belts.ToString ();
						break;
					case "TShirt":
						childrenText [j].text = tshirt.ToString ();
						break;
					case "Necklace":
						childrenText [j].text = necklace.ToString ();
						break;
					case "Glasses":
						childrenText [j].text = glasses.ToString ();
						break;
					case "Purses":
						childrenText [j].text = purses.ToString ();
						break;
					case "Earings":
						childrenText [j].text = earings.ToString ();
						break;
					case "HairAccessories":
						childrenText [j].text = hairAcces.ToString ();
						break;
					case "Bracelets":
						childrenText [j].text = bracelets.ToString ();
						break;
					default:
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Gets the price.
	/// </summary>
	/// <returns>Price an item in money </returns>
	/// <param name="objName"> name of object which represents categories of item (e.g.Shoes)</param>
	public int GetPrice(string objName) {
		// Keys are the same panel names used for the price labels.
		switch (objName) {
		case "HairstylePanel":
			return hairstyle;
		case "BottomParts":
			return bottom;
		case "Shoes":
			return shoes;
		case "Dresses":
			return dresses;
		case "Belts":
			return belts;
		case "TShirt":
			return tshirt;
		case "Necklace":
			return necklace;
		case "Glasses":
			return glasses;
		case "Purses":
			return purses;
		case "Earings":
			return earings;
		case "HairAccessories":
			return hairAcces;
		case "Bracelets":
			return bracelets;
		// Any unlisted name, including string.Empty, falls through to the makeup price;
		// CoinsManager relies on this for face items.
		default:
			return makeUp;
		}
	}
}
