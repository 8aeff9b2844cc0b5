using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// curCoins is the real balance; the text only animates toward it.
/// </summary>
public class CoinsManager : MonoBehaviour {

	/// <summary>
	/// Speed of coins updating
	/// </summary>
	public int speedOfCoinsChanging;

	/// <summary>
	/// Coins Text component
	/// </summary>
	public Text text;

	/// <summary>
	/// Daily reward vars
	/// </summary>
	private int reward;
	public Animator animator;

	/// <summary>
	/// Buy dressup vars
	/// </summary>
	public Animator animatorBuyDressUp;
	public Image buyDressUp;
	public Image buyBackShoes;
    public Text buyValue;

	/// <summary>
	/// Prefabs for each day of week. 
	/// Only the one which corresponds to differencce with LastTimeReward will be TRUE
	/// </summary>
	public GameObject Day1, Day2, Day3, Day4, Day5;

	/// <summary>
	/// currenct coins, independetly of coins in text
	/// </summary>
	[HideInInspector]
	public int curCoins;

	/// <summary>
	/// variables needed for buying dressup
	/// </summary>
	int value;

	/// <summary>
	/// Singleton instance
	/// </summary>
	public static CoinsManager instance;

	
	MenuManager mm;

	/// <summary>
	/// Name of clothe for purchase
	/// </summary>
	string itemName;
	/// <summary>
	/// Color of clothe for purchase
	/// </summary>
	string color;

	/// <summary>
	/// Data for item automatically after CoinsManager check if we have anought money
	/// Need to enable and unlock automatically an item, without need to tap again
	/// after buy shows he preview of item
	/// </summary>
	MyType dataToBuy;

	/// <summary>
	/// current day
	/// </summary>
	GameObject currentDay;

	/// <summary>
	/// Sets singleton instance
	/// </summary>
	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Starts this instance.
	/// Sets coins from database 
	/// Sets reward variables and textCoins
	/// </summary>
	void Start () {
		dataToBuy = new MyType ();
		mm = MenuManager.instance;

		// A missing "Coins" key starts the player at CenaManager's startingCoins, so CenaManager
		// must already be awake.
		curCoins = PlayerPrefs.GetInt("Coins", CenaManager.instance.startingCoins);
		text.text = curCoins.ToString();

		reward = 0;
		value = 0;
		checkForDailyReward ();
	}

	/// <summary>
	/// Updates coins in Update method if textCoins != curCoins
	/// </summary>
	void Update () {
		// Parses the label each frame, so the text must always hold a plain integer.
		if (int.Parse(text.text) != curCoins) {
			//ako je text coins manji od curCoins, povecaj text coins
			if (int.Parse(text.text) < curCoins) {
				// The extra 1 guarantees progress when speed times deltaTime is below 1; e.g.
				// speed 100 at 0.005s adds 1.5, which truncates to 1.
				text.text = ((int)(int.Parse(text.text) + speedOfCoinsChanging * Time.deltaTime + 1)).ToString ();
				//provjeri da nije doslo do preskakanja, ako je preslo curCoins, postavi manualno
				if (int.Parse(text.text) > curCoins){
					text.text = curCoins.ToString();
				}
			}
			//ako je curCoins manji od text coins, smanji text coins
			else if (int.Parse(text.text) > curCoins) {
				// No +1 here, so a small step can truncate to no change and the count waits for a
				// larger frame time.
				text.text = ((int)(int.Parse(text.text) - speedOfCoinsChanging * Time.deltaTime)).ToString ();
				//provjeri da nije doslo do preskakanja, ako je manji od curCoins, postavi manualno
				if(int.Parse(text.text) < curCoins) {
					text.text = curCoins.ToString();
				}
			}
		}
	}
	#region Buy dress up

	/// <summary>
	/// From func divRight or UnlockMessage, process data
	/// Updates BuyDressUp before open, so player can see what he wants to buy
	/// </summary>
	/// <param name="s">name of clothe</param>
	/// <param name="c">color of clothe</param>
	public void askForBuyAll(string s, string c) {
		itemName = s;
		color = c;
		// Face items take the makeup preview and price; GetPrice with an empty name returns
		// makeUp.
		if (itemName.StartsWith ("Ui_face")) {
			//Replace preview item with new preview on top of it
			buyDressUp.sprite = ObjectContainer.instance.makeUpContainerPreview.GetComponent<Image>().sprite;
			buyDressUp.color = Color.white;
			
			//alpha to backImage
			GameObject obj = buyDressUp.transform.Find("Image").gameObject;
			obj.GetComponent<Image>().sprite = ObjectContainer.instance.clearDressUp.GetComponent<Image>().sprite;

			buyValue.text = CenaManager.instance.GetPrice(string.Empty).ToString ();
			value = CenaManager.instance.GetPrice(string.Empty);
		}
		mm.PlayOpenInAnimation (animatorBuyDressUp);
	}
	/// <summary>
	/// From scroll view for dress up, it cgecks property of scroll (name) for which scroll it is from
	/// if it is shoes, it takes clothe behind, for showing actually how this clothe will look like in combinae with others
	/// </summary>
	/// <param name="data">Data from database</param>
	public void buyFromScrollEnd(MyType data) {
		dataToBuy = data;
		if (data.objName != string.Empty) {
			if(data.objName == "Shoes"
			   || data.objName == "HairAccessories3Front"
			   ) {
				Image[] tempImages;
				switch(data.objName) {
				case "Shoes":
					tempImages = ShoesBackground.instance.getImages();
					break;
				default:
					tempImages = ClothesBackground.instance.getImages();
					break;
				}
				for (int i=0; i<tempImages.Length; i++) {
					string f = tempImages[i].sprite.name;
					// Matches back images by the 7th and 8th characters of the names, so both
					// names must be at least 8 characters long.
					if(data.itemName[6] == f[6] && data.itemName[7] == f[7]) {
						// If several back images match, the last one in sorted order is used.
						buyBackShoes.sprite = tempImages[i].sprite;
						buyBackShoes.color = tempImages[i].color;
					}
				}
			} else {
				buyBackShoes.sprite = ObjectContainer.instance.clearDressUp.GetComponent<Image>().sprite;
			}

			buyDressUp.sprite = data.image.sprite;
			buyDressUp.color = data.image.color;

			if(data.image.transform.Find("Image") != null) {
				GameObject obj = data.image.transform.Find("Image").gameObject;
				//alpha to backImage
				GameObject backImage = buyDressUp.transform.Find("Image").gameObject;
				backImage.GetComponent<Image>().sprite = obj.GetComponent<Image>().sprite;
				backImage.GetComponent<Image>().color = obj.GetComponent<Image>().color;
			} else {
				//alpha to backImage
				GameObject obj = buyDressUp.transform.Find("Image").gameObject;
				obj.GetComponent<Image>().sprite = ObjectContainer.instance.clearDressUp.GetComponent<Image>().sprite;
			}
		}
		
		// Price is set here first, but askForBuyAll overwrites it with the makeup price for names
		// starting with "Ui_face".
		buyValue.text = CenaManager.instance.GetPrice (data.objName).ToString ();
		value = CenaManager.instance.GetPrice (data.objName);
		askForBuyAll(data.itemName, data.color);
	}
	/// <summary>
	/// Buy item if is enabled
	/// else cancel item in case of dress up
	/// </summary>
	public void buyItem() {
		// An equal balance is enough; value is whatever the last ask set.
		if (curCoins >= value) {
			AudioManager.PlayBuy ();
			// Ownership is stored as the key "name color" with an empty value, so only the key's
			// presence matters.
			PlayerPrefs.SetString (itemName + " " + color, string.Empty);
			Debug.Log (itemName + " " + color);
			curCoins -= value;
			
			// Balance is saved right after the deduction so a crash cannot keep the item while
			// refunding the coins.
			PlayerPrefs.SetInt ("Coins", curCoins);
			PlayerPrefs.Save ();

			//if it is dress up, set makeup real if it was clicked from unlock message and remove text from container
			if (itemName.StartsWith("Ui_face")) {
				if(GameManager.instance.askToBuy) {
					GameManager.instance.setMakeUpReal();
					GameManager.instance.clearMakeUpPreview();
				}
				GameManager.instance.askToBuy = false;
				GameManager.instance.checkMakeUpLock();
			}
			//if it is dress up, first from divLeft or divRight (so not from UnlockMessage)
			//need to check if it is enabled or disabled and set it to the begin of dress up
			if(dataToBuy.objName != string.Empty) {
				GameManager.instance.checkDataForBuy (dataToBuy);
				dataToBuy.objName = string.Empty;
			}
			//if it is dress up, player can click at any kind of buttons before had pressed ok and after.
			//if it was dress up, for that 2seconds when he pressed ok it should raise action from normal dress up scene
			switch (GameManager.instance.current) {
			case Buttons.load:
				GameManager.instance.loadClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			case Buttons.nextmain:
				GameManager.instance.nextMainClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			case Buttons.backdressup:
				GameManager.instance.backDressUpClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			case Buttons.nextdressup:
				GameManager.instance.nextDressUpClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			default:
				break;
			}
		}  else {
			AudioManager.PlayClick ();
			if (itemName.StartsWith("Ui_face")) {
				if(GameManager.instance.askToBuy) {
					GameManager.instance.clearMakeUpPreview();
					GameManager.instance.askToBuy = false;
				} else {
					GameManager.instance.checkMakeUpLock();
				}
			}
			switch (GameManager.instance.current) {
			case Buttons.load:
				GameManager.instance.loadClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			case Buttons.nextmain:
				GameManager.instance.nextMainClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			case Buttons.backdressup:
				GameManager.instance.backDressUpClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			case Buttons.nextdressup:
				GameManager.instance.nextDressUpClicked(false);
				GameManager.instance.current = Buttons.closed;
				break;
			default:
				break;
			}
		}
	}
	/// <summary>
	/// Just closes successfully BuyDressUp to MainCloset scene.
	/// If it was dress up, if player pressed button before shows that makeUpContainer on ObjectContainer, 
	/// it should dissapear and askToBuy on GameManager will be reset
	/// If is handled from CoinsManager, dataToBuy should be resetted
	/// Same things as buyItem() goes in here for actions
	/// </summary>
	public void cancelBuy() {
		AudioManager.PlayClick ();
		if (itemName.StartsWith ("Ui_face")) {
			if(GameManager.instance.askToBuy) {
				GameManager.instance.clearMakeUpPreview();
			}
			GameManager.instance.askToBuy = false;
		}
		if (dataToBuy.objName != string.Empty) {
			dataToBuy.objName = string.Empty;
		}
		switch (GameManager.instance.current) {
		case Buttons.load:
			GameManager.instance.loadClicked(false);
			GameManager.instance.current = Buttons.closed;
			break;
		case Buttons.nextmain:
			GameManager.instance.nextMainClicked(false);
			GameManager.instance.current = Buttons.closed;
			break;
		case Buttons.backdressup:
			GameManager.instance.backDressUpClicked(false);
			GameManager.instance.current = Buttons.closed;
			break;
		case Buttons.nextdressup:
			GameManager.instance.nextDressUpClicked(false);
			GameManager.instance.current = Buttons.closed;
			break;
		default:
			break;
		}
	}

	#endregion

	/// <summary>
	/// Check for daily coins award (Method is on start)
	/// </summary>
	public void checkForDailyReward() {
		//if no reward opened (no LastDailyReward) 
		if (!PlayerPrefs.HasKey ("Reward")) {
			//set currentTime as LastDailyReward
			System.DateTime current = System.DateTime.Now;
			PlayerPrefs.SetString ("Reward", current.ToString ("o"));
			//Next day will be Tuesday
			PlayerPrefs.SetInt ("Day", (int)Day.Tuesday);
			PlayerPrefs.Save ();
			//Reward for first day is 30 coins
			reward = 30;
			
			//Open daily reward scene (need to keep it close in editor)
			mm.PlayOpenInAnimation (animator);
			currentDay = Day1;
		}
		//not first time of opening
		else {
			System.DateTime lastAddReward = System.DateTime.Parse (PlayerPrefs.GetString ("Reward"));
			System.TimeSpan difference = System.DateTime.Now - lastAddReward;
			//If difference id greater or equal 24 hours, than reward is available
			if (difference.TotalHours >= 24) {
				//If difference id greater or equal 48 hours than player is disqualificated for reward.
				//He should do again from Monday
				if (difference.TotalHours < 48) {
					//set current time as LastTimeReward
					System.DateTime current = System.DateTime.Now;
					PlayerPrefs.SetString ("Reward", current.ToString ("o"));
					//Get the next day from last reward
					int day = PlayerPrefs.GetInt ("Day");
					// Streak pays 30, 60, 90, 120, then 300 and wraps back to Monday; an unknown
					// stored day pays nothing.
					switch (day) {
					case (int)Day.Monday:
						PlayerPrefs.SetInt ("Day", (int)Day.Tuesday);
						PlayerPrefs.Save ();
						reward = 30;
						mm.PlayOpenInAnimation (animator);
						currentDay = Day1;
						break;
					case (int)Day.Tuesday:
						PlayerPrefs.SetInt ("Day", (int)Day.Wednesday);
						PlayerPrefs.Save ();
						reward = 60;
						mm.PlayOpenInAnimation (animator);
						currentDay = Day2;
						break;
					case (int)Day.Wednesday:
						PlayerPrefs.SetInt ("Day", (int)Day.Thursday);
						PlayerPrefs.Save ();
						reward = 90;
						mm.PlayOpenInAnimation (animator);
						currentDay = Day3;
						break;
					case (int)Day.Thursday:
						PlayerPrefs.SetInt ("Day", (int)Day.Friday);
						PlayerPrefs.Save ();
						reward = 120;
						mm.PlayOpenInAnimation (animator);
						currentDay = Day4;
						break;
					case (int)Day.Friday:
						PlayerPrefs.SetInt ("Day", (int)Day.Monday);
						PlayerPrefs.Save ();
						reward = 300;
						mm.PlayOpenInAnimation (animator);
						currentDay = Day5;
						break;
					default:
						break;
					}
				}
			} else {
				GirlClass.instance.lastDesign();
			}
			//every time need to check if 48 hours or more too, so plyaer wont be punished if not connected for long time
			if (difference.TotalHours >= 48) {
				//set to next day, when player can again start like he started first time
				System.DateTime current = System.DateTime.Now;
				PlayerPrefs.SetString ("Reward", current.ToString ("o"));
				PlayerPrefs.SetInt ("Day", (int)Day.Tuesday);
				PlayerPrefs.Save ();
				currentDay = Day1;
				reward = 30;
				mm.PlayOpenInAnimation (animator);
			}
		}
	}
	/// <summary>
	/// Adds the reward to curCoins (called on OK DAILY REWARD)
	/// </summary>
	public void addReward(){
		AudioManager.PlayAddMoney ();
		curCoins += reward;
		PlayerPrefs.SetInt ("Coins", curCoins);
		PlayerPrefs.Save ();
		// reward is not cleared, so each further call pays again.
		GirlClass.instance.lastDesign ();
	}
	/// <summary>
	/// Plaies the day. From update m false, but if it is correct day, it will be enabled 
	/// checked in checkForDailyReward
	/// </summary>
	public void PlayDay() {
		// currentDay is only set when a reward opened; without one this throws on null.
		currentDay.SetActive (true);
	}

	/// <summary>
	/// Visits the page reward (Menu scene)
	/// </summary>
	public void visitPageReward() {
		AudioManager.PlayAddMoney ();
		curCoins += CenaManager.instance.rewardVisit;
		PlayerPrefs.SetInt ("Coins", curCoins);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Downloads the install reward (Menu scene)
	/// </summary>
	public void downloadInstallReward() {
		AudioManager.PlayAddMoney ();
		curCoins += CenaManager.instance.rewardDownload;
		PlayerPrefs.SetInt ("Coins", curCoins);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Fbs the login reward (Menu  scene)
	/// </summary>
	public void fbLoginReward() {
		AudioManager.PlayAddMoney ();
		curCoins += CenaManager.instance.rewardFacebook;
		PlayerPrefs.SetInt ("Coins", curCoins);
		PlayerPrefs.Save ();
	}
}
