using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

/// <summary>
/// Starts every purchase from a scroll thumbnail, puts items on the girl and moves between the
/// girl, dress up, capture and load screens.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Singleton instance
	/// </summary>
	public static GameManager instance;

	/// <summary>
	/// True while the makeup preview waits for the buy dialog
	/// </summary>
	[HideInInspector]
	public bool askToBuy;
	/// <summary>
	/// Screen button pressed while the buy dialog was open, run by CoinsManager after Buy or Cancel
	/// </summary>
	[HideInInspector]
	public Buttons current;

	public Menu MainCustomGirl;
	public Menu MainDressUp;
	public Menu DressCapture;
	public Menu DressLoading;
	public SavesManager savesManager;

	void Awake () {
		instance = this;
	}

	#region Scroll items

	/// <summary>
	/// Called from a thumbnail in a scroll panel. An owned item goes on at once, any other opens
	/// the buy dialog
	/// </summary>
	/// <param name="item">Thumbnail image</param>
	public void divRight (Image item) {
		MyType data = new MyType ();
		data.image = item;
		data.itemName = item.sprite.name;
		data.color = item.color.ToString ();
		if (!data.itemName.StartsWith ("Ui_face")) {
			Transform panel = item.transform;
			while (System.Array.IndexOf (CenaManager.instance.scrolls, panel.gameObject) < 0) {
				panel = panel.parent;
			}
			data.objName = panel.gameObject.name;
		}

		Image preview = ObjectContainer.instance.makeUpContainerPreview.GetComponent<Image>();
		if (PlayerPrefs.HasKey (data.itemName + " " + data.color)) {
			if (data.objName == string.Empty) {
				preview.sprite = item.sprite;
				preview.color = item.color;
				setMakeUpReal ();
				clearMakeUpPreview ();
				checkMakeUpLock ();
			} else {
				checkDataForBuy (data);
			}
		} else {
			if (data.objName == string.Empty) {
				preview.sprite = item.sprite;
				preview.color = item.color;
				askToBuy = true;
				checkMakeUpLock ();
			}
			CoinsManager.instance.buyFromScrollEnd (data);
		}
	}

	/// <summary>
	/// Makeup in the preview becomes the girl's makeup and is kept for lastDesign
	/// </summary>
	public void setMakeUpReal () {
		Image preview = ObjectContainer.instance.makeUpContainerPreview.GetComponent<Image>();
		Image makeUp = ObjectContainer.instance.makeUpContainer.GetComponent<Image>();
		makeUp.sprite = preview.sprite;
		makeUp.color = preview.color;
		PlayerPrefs.SetString ("MakeUp", preview.sprite.name + " " + preview.color.ToString ());
		PlayerPrefs.Save ();
	}

	public void clearMakeUpPreview () {
		ObjectContainer.instance.makeUpContainerPreview.GetComponent<Image>().sprite = ObjectContainer.instance.clearDressUp.GetComponent<Image>().sprite;
	}

	/// <summary>
	/// Lock is shown while the preview holds makeup that is not bought
	/// </summary>
	public void checkMakeUpLock () {
		Image preview = ObjectContainer.instance.makeUpContainerPreview.GetComponent<Image>();
		bool locked = preview.sprite != ObjectContainer.instance.clearDressUp.GetComponent<Image>().sprite
			&& !PlayerPrefs.HasKey (preview.sprite.name + " " + preview.color.ToString ());
		ObjectContainer.instance.buyPanelMain.SetActive (locked);
	}

	/// <summary>
	/// Puts the item on the girl in dress up, on the layer of its panel
	/// </summary>
	public void checkDataForBuy (MyType data) {
		ObjectContainer oc = ObjectContainer.instance;
		GameObject layer = null;
		switch (data.objName) {
		case "HairstylePanel":
			layer = oc.hairContainerDressUp;
			break;
		case "BottomParts":
			layer = oc.bottomPartsContainerDressUp;
			break;
		case "Shoes":
			layer = oc.shoesContainerDressUp;
			break;
		case "Dresses":
			layer = oc.dressesContainerDressUp;
			break;
		case "Belts":
			layer = oc.beltsContainerDressUp;
			break;
		case "TShirt":
			layer = oc.tshirtContainerDressUp;
			break;
		case "Necklace":
			layer = oc.necklaceContainerDressUp;
			break;
		case "Glasses":
			layer = oc.glassesContainerDressUp;
			break;
		case "Purses":
			layer = oc.pursesContainerDressUp;
			break;
		case "Earings":
			layer = oc.earingsContainerDressUp;
			break;
		case "HairAccessories":
			layer = oc.hairAccessoriesContainerDressUp;
			break;
		case "HairAccessories3Front":
			layer = oc.hairAccessories3FrontContainerDressUp;
			break;
		case "Bracelets":
			layer = oc.braceletsContainerDressUp;
			break;
		}
		if (layer != null) {
			layer.SetActive (true);
			layer.GetComponent<Image>().sprite = data.image.sprite;
			layer.GetComponent<Image>().color = data.image.color;
		}
	}

	#endregion

	#region Screen buttons

	/// <summary>
	/// While the buy dialog is open a pressed button only waits for Buy or Cancel
	/// </summary>
	bool waitForBuy (bool ask, Buttons button) {
		if (ask && CoinsManager.instance.animatorBuyDressUp.GetBool ("IsOpen")) {
			current = button;
			return true;
		}
		return false;
	}

	public void loadClicked (bool ask) {
		if (waitForBuy (ask, Buttons.load)) {
			return;
		}
		MenuManager.instance.ShowLoadMenu (DressLoading);
		savesManager.checkForSaved ();
	}

	public void nextMainClicked (bool ask) {
		if (waitForBuy (ask, Buttons.nextmain)) {
			return;
		}
		ObjectContainer oc = ObjectContainer.instance;
		copyLayer (oc.makeUpContainer, oc.makeUpContainerDressUp);
		copyLayer (oc.girlContainer, oc.girlContainerDressUp);
		copyLayer (oc.handsContainer, oc.handsContainerDressUp);
		copyLayer (oc.hairContainer, oc.hairContainerDressUp);
		MenuManager.instance.ShowMenu (MainDressUp);
	}

	public void backDressUpClicked (bool ask) {
		if (waitForBuy (ask, Buttons.backdressup)) {
			return;
		}
		MenuManager.instance.ShowMenu (MainCustomGirl);
	}

	/// <summary>
	/// Copies each DressUp layer to its Capture layer, shows capture and saves it as temp.png
	/// </summary>
	public void nextDressUpClicked (bool ask) {
		if (waitForBuy (ask, Buttons.nextdressup)) {
			return;
		}
		foreach (FieldInfo f in typeof(ObjectContainer).GetFields ()) {
			if (f.Name.Contains ("Container") && f.Name.EndsWith ("DressUp")) {
				FieldInfo capture = typeof(ObjectContainer).GetField (f.Name.Replace ("DressUp", "Capture"));
				copyLayer ((GameObject)f.GetValue (ObjectContainer.instance), (GameObject)capture.GetValue (ObjectContainer.instance));
			}
		}
		MenuManager.instance.ShowMenu (DressCapture);
		Application.CaptureScreenshot ("temp.png");
	}

	void copyLayer (GameObject from, GameObject to) {
		to.GetComponent<Image>().sprite = from.GetComponent<Image>().sprite;
		to.GetComponent<Image>().color = from.GetComponent<Image>().color;
		to.SetActive (from.activeSelf);
	}

	#endregion
}
