// The engine's part: builds the game's scenes in code, as the editor would have wired them.
// Sprites, fonts and sounds are blank placeholders with names.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Must run before the first LoadLevel. EngineLoop.Load looks the name up here, clears the old
	/// objects and runs the builder. It then calls Awake and then Start on every component, in the
	/// order they were added.
	/// </summary>
	public static void Register()
	{
		EngineLoop.scenes["Loading"] = BuildLoading;
		EngineLoop.scenes["GameScene"] = BuildGameScene;
	}

	/// <summary>
	/// The new object adds itself to EngineLoop.objects. An inactive one also hides every child
	/// from activeInHierarchy and from GameObject.Find.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// A named sprite is a blank Sprite with no texture, and null leaves the Image empty. x goes
	/// into anchoredPosition and is 0 unless given.
	/// </summary>
	static Image Img(string name, string sprite, GameObject parent = null, float x = 0)
	{
		Image image = Obj(name, parent).AddComponent<Image>();
		image.sprite = sprite == null ? null : new Sprite { name = sprite };
		image.rectTransform.anchoredPosition = new Vector2(x, 0);
		return image;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The Animator only stores bools, and an unset "IsOpen" reads false, so every panel starts
	/// closed.
	/// </summary>
	static Animator Panel(string name, GameObject parent = null)
	{
		return Obj(name, parent).AddComponent<Animator>();
	}

	/// <summary>
	/// Menu.IsOpen reads the Animator on its own object, so the Menu is added to a panel.
	/// </summary>
	static Menu MenuObj(string name)
	{
		GameObject g = Panel(name).gameObject;
		return g.AddComponent<Menu>();
	}

	static GameObject Particles(string name, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<ParticleSystem>();
		return g;
	}

	/// <summary>
	/// The Loading scene holds only a MenuManager whose current menu is a Loading menu.
	/// </summary>
	static void BuildLoading()
	{
		MenuManager menuManager = Obj("MenuManager").AddComponent<MenuManager>();
		menuManager.CurrentMenu = MenuObj("Loading");
	}

	static void BuildGameScene()
	{
		// Fonts carry only a name, which show prints after any text drawn in one of them.
		Font regular = new Font { name = "Regular" }, fallBack = new Font { name = "Fallback" }, korean = new Font { name = "Korean" };

		// Menus, each with its particles
		Menu main = MenuObj("MainCustomGirl"), dressUp = MenuObj("MainDressUp"), capture = MenuObj("DressCapture"), loading = MenuObj("DressLoading");
		Text coins = Label("Coins", main.gameObject);
		Text rateUs = Label("RateUs", main.gameObject, "Rate us");

		// Panels that are closed at the start (MenuManager.disabledObjects)
		Animator daily = Panel("DailyReward"), buy = Panel("BuyDialog"), saved = Panel("SavedNotification");
		saved.gameObject.AddComponent<DisableSavedNotification>();
		Animator exit = Panel("ExitPanel"), languagesPanel = Panel("LanguagePanel"), noPlace = Panel("NoPlacePanel");
		Animator share = Panel("SharePanel"), rewards = Panel("RewardsPanel"), settings = Panel("SettingsPanel");
		Menu mapBottom = MenuObj("MapBottom"), story = MenuObj("Story");

		GameObject manager = Obj("MenuManager");
		manager.AddComponent<Animator>();
		MenuManager menuManager = manager.AddComponent<MenuManager>();
		// menuAnimator is the Animator added to this same object just above.
		menuManager.CurrentMenu = main;
		menuManager.menuAnimator = manager.GetComponent<Animator>();
		// Eleven objects: the nine panels plus the MapBottom and Story menus.
		menuManager.disabledObjects = new[] { daily, buy, saved, exit, languagesPanel, noPlace, share, rewards, settings }
			.Select(a => a.gameObject).Concat(new[] { mapBottom.gameObject, story.gameObject }).ToArray();
		menuManager.mainParticles = new[] { Particles("MainParticles1", main.gameObject), Particles("MainParticles2", main.gameObject) };
		menuManager.dressUpParticles = new[] { Particles("DressUpParticles1", dressUp.gameObject), Particles("DressUpParticles2", dressUp.gameObject) };
		menuManager.captureParticles = Particles("CaptureParticles", capture.gameObject);
		menuManager.loadingParticles = new[] { Particles("LoadingParticles1", loading.gameObject), Particles("LoadingParticles2", loading.gameObject) };

		// Sounds
		foreach (string sound in new[] { "SoundClick", "SoundShutter", "SoundBuy", "SoundAddMoney", "SoundPopout" }) Obj(sound).AddComponent<AudioSource>();
		Obj("AudioManager").AddComponent<AudioManager>().audioOff = Obj("AudioOff", settings.gameObject);

		// Girl layers for each screen, and the clear image
		ObjectContainer oc = Obj("ObjectContainer").AddComponent<ObjectContainer>();
		// Each GameObject field of ObjectContainer gets an Image object of the same name, and the
		// name picks its sprite, its parent and whether it starts shown. For example,
		// girlContainerDressUp gets sprite Girl under MainDressUp and is shown.
		// shoesContainerDressUp gets no sprite and starts hidden. makeUpContainerPreview gets
		// Clear under MainCustomGirl.
		foreach (var field in typeof(ObjectContainer).GetFields().Where(f => f.FieldType == typeof(GameObject))) {
			bool layered = field.Name.EndsWith("DressUp") || field.Name.EndsWith("Capture");
			// A hair name without Acc gets Hair_00, so hairAccessoriesContainerDressUp gets no
			// sprite and starts hidden, like the shoes layer.
			string sprite = field.Name.StartsWith("girl") ? "Girl" : field.Name.StartsWith("hands") ? "Hands" : field.Name.StartsWith("hair") && !field.Name.Contains("Acc") ? "Hair_00" : field.Name.StartsWith("clear") || field.Name.StartsWith("makeUp") ? "Clear" : null;
			GameObject layer = Img(field.Name, sprite, field.Name.EndsWith("Capture") ? capture.gameObject : field.Name.EndsWith("DressUp") ? dressUp.gameObject : main.gameObject).gameObject;
			// Layers ending in neither DressUp nor Capture are always shown; layered ones are
			// shown only when they start with a sprite.
			layer.SetActive(!layered || sprite != null);
			field.SetValue(oc, layer);
		}
		// buyPanelMain would otherwise start shown, since it ends in neither DressUp nor Capture.
		oc.buyPanelMain.SetActive(false);
		oc.buyPanelDressUp.SetActive(false);
		// The preview shares the very Sprite object of clearDressUp. GameManager.checkMakeUpLock
		// compares sprites by reference, and each Img call makes a new Clear sprite.
		oc.makeUpContainerPreview.GetComponent<Image>().sprite = oc.clearDressUp.GetComponent<Image>().sprite;

		// Scroll panels with thumbnails (an Image with a price Text under it); Dresses has one sprite in two tints
		// and a thumbnail with a back image
		CenaManager cena = Obj("CenaManager").AddComponent<CenaManager>();
		// The two arrays pair by index, so panel i holds thumbnails named after items[i]. The
		// first twelve panels go in MainDressUp and MakeUpPanel goes in MainCustomGirl.
		string[] panels = { "HairstylePanel", "BottomParts", "Shoes", "Dresses", "Belts", "TShirt", "Necklace", "Glasses", "Purses", "Earings", "HairAccessories", "Bracelets", "MakeUpPanel" };
		string[] items = { "Hairs", "Botom", "Shoes", "Dress", "Belts", "Shirt", "Neckl", "Glass", "Purse", "Earin", "HairA", "Brace", "Ui_face" };
		List<GameObject> scrolls = new List<GameObject>();
		for (int i = 0; i < panels.Length; i++) {
			// The panel itself, not its Content, goes into scrolls. GameManager.divRight climbs
			// from a thumbnail up to it to learn the panel's name.
			GameObject content = Obj("Content", Obj(panels[i], i < 12 ? dressUp.gameObject : main.gameObject));
			for (int n = 1; n <= 2; n++) {
				// Dress gives Dress_01 and Dress_02. The makeup panel has no underscore, giving
				// Ui_face01 and Ui_face02, the prefix for which divRight skips the panel lookup.
				// Only makeup thumbnails show a price, 15.
				string name = items[i] + (i < 12 ? "_" : string.Empty) + "0" + n;
				Label("Price", Img(name, name, content).gameObject, i < 12 ? string.Empty : "15");
			}
			scrolls.Add(content.transform.parent.gameObject);
		}
		// GameObject.Find only sees active objects, which Dresses and its menu are at this point.
		// The pink thumbnail reuses the sprite name Dress_01, so its bought key is "Dress_01
		// RGBA(1.000, 0.500, 0.700, 1.000)", beside the white one's "Dress_01 RGBA(1.000, 1.000,
		// 1.000, 1.000)".
		Image pink = Img("Dress_01Pink", "Dress_01", GameObject.Find("Dresses").transform.Find("Content").gameObject);
		pink.color = new Color(1, 0.5f, 0.7f, 1);
		// The back image is a child named Image under the Dress_02 thumbnail.
		Img("Image", "Dress_02Back", GameObject.Find("Dress_02"));
		cena.scrolls = scrolls.ToArray();
		cena.shoes = 40; cena.bottom = 30; cena.tshirt = 25; cena.dresses = 60; cena.necklace = 20; cena.hairstyle = 35; cena.makeUp = 15;
		cena.bracelets = 10; cena.belts = 10; cena.earings = 15; cena.glasses = 20; cena.hairAcces = 10; cena.purses = 30;
		cena.startingCoins = 100;
		cena.rewardVisit = 10; cena.rewardDownload = 20; cena.rewardFacebook = 50;
		cena.visitText = Label("VisitReward", rewards.gameObject);
		cena.downloadText = Label("DownloadReward", rewards.gameObject);
		cena.facebookText = Label("FacebookReward", rewards.gameObject);

		// Back layers: images share their 7th and 8th characters with the thumbnails', at different x
		ClothesBackground clothes = Panel("ClothesBackground", dressUp.gameObject).gameObject.AddComponent<ClothesBackground>();
		clothes.veil = Panel("Veil", dressUp.gameObject).gameObject;
		clothes.frontPanel = (RectTransform)Obj("FrontPanel", dressUp.gameObject).transform;
		clothes.panel = (RectTransform)Obj("BackPanel", dressUp.gameObject).transform;
		clothes.scrollContent = Obj("ClothesContent", clothes.panel.gameObject);
		Img("Cback_03", "Cback_03", clothes.scrollContent, 300);
		Img("Cback_01", "Cback_01", clothes.scrollContent, 100);
		Img("Cback_02", "Cback_02", clothes.scrollContent, 200);
		// ShoesBackground.getImages returns the Images of these children in the order added:
		// Sback_01, then Sback_02.
		ShoesBackground shoes = Obj("ShoesBackground", dressUp.gameObject).AddComponent<ShoesBackground>();
		shoes.scrollContent = Obj("ShoesContent", shoes.gameObject);
		Img("Sback_01", "Sback_01", shoes.scrollContent, 100);
		Img("Sback_02", "Sback_02", shoes.scrollContent, 200);

		// Coins, daily reward and the buy dialog
		CoinsManager coinsManager = Obj("CoinsManager").AddComponent<CoinsManager>();
		coinsManager.speedOfCoinsChanging = 100;
		coinsManager.text = coins;
		coinsManager.animator = daily;
		coinsManager.animatorBuyDressUp = buy;
		// BuyPreview gets a child named Image of its own, next to the BuyBackShoes image.
		coinsManager.buyDressUp = Img("BuyPreview", null, buy.gameObject);
		Img("Image", null, coinsManager.buyDressUp.gameObject);
		coinsManager.buyBackShoes = Img("BuyBackShoes", null, buy.gameObject);
		coinsManager.buyValue = Label("BuyValue", buy.gameObject);
		coinsManager.Day1 = Img("Day1", "Day1", daily.gameObject).gameObject;
		coinsManager.Day2 = Img("Day2", "Day2", daily.gameObject).gameObject;
		coinsManager.Day3 = Img("Day3", "Day3", daily.gameObject).gameObject;
		coinsManager.Day4 = Img("Day4", "Day4", daily.gameObject).gameObject;
		coinsManager.Day5 = Img("Day5", "Day5", daily.gameObject).gameObject;
		foreach (GameObject day in new[] { coinsManager.Day1, coinsManager.Day2, coinsManager.Day3, coinsManager.Day4, coinsManager.Day5 }) day.SetActive(false);

		// Saves
		SavesManager savesManager = Obj("SavesManager").AddComponent<SavesManager>();
		// Every public field of SavesManager gets an object of its own name under DressLoading.
		// Names starting with img get an Image; the rest get a bare object.
		foreach (var field in typeof(SavesManager).GetFields()) {
			GameObject slot = field.Name.StartsWith("img") ? Img(field.Name, null, loading.gameObject).gameObject : Obj(field.Name, loading.gameObject);
			field.SetValue(savesManager, slot);
		}

		// Script order: GirlClass before LanguageManager
		Obj("GirlClass").AddComponent<GirlClass>();
		GameManager gameManager = Obj("GameManager").AddComponent<GameManager>();
		gameManager.MainCustomGirl = main;
		gameManager.MainDressUp = dressUp;
		gameManager.DressCapture = capture;
		gameManager.DressLoading = loading;
		gameManager.savesManager = savesManager;

		LanguageManager language = Obj("LanguageManager").AddComponent<LanguageManager>();
		language.regularFont = regular;
		language.fallBackFont = fallBack;
		language.koreanFont = korean;
		language.loadButtons = new[] { Label("LoadButton1", loading.gameObject, "Load"), Label("LoadButton2", main.gameObject, "Load") };
		language.dailyReward = Label("DailyRewardTitle", daily.gameObject, "Daily reward");
		language.exit = Label("ExitTitle", exit.gameObject, "Exit");
		language.buyItem = new[] { Label("BuyTitle", buy.gameObject, "Buy item") };
		language.saved = Label("SavedTitle", saved.gameObject, "Saved!");
		language.noPlace = Label("NoPlaceTitle", noPlace.gameObject, "No place left");
		language.languages = Label("LanguagesTitle", languagesPanel.gameObject, "Languages");
		language.rateUs = rateUs;
		language.flag = Img("Flag", "flag_eng", main.gameObject);
		language.flags = Obj("Flags", languagesPanel.gameObject);
		// Ten flags are made as Flag_<code> children of Flags. The Transform.Find below only
		// searches direct children, which these are.
		foreach (string code in new[] { "eng", "srb", "ru", "zh", "jp", "el", "ar", "pl", "tr", "ko" }) Img("Flag_" + code, "flag_" + code, language.flags);
		language.engFlag = language.flags.transform.Find("Flag_eng").GetComponent<Image>();

		// Menu rewards, Facebook, fonts and the frame's particles
		DownloadInstallManager download = Obj("DownloadInstallManager").AddComponent<DownloadInstallManager>();
		download.downloadInstall = Obj("DownloadInstallButton", rewards.gameObject);
		download.arrDownloadInstall = new[] { "https://apps.example.com/first-app", "https://apps.example.com/second-app" };
		FacebookManager facebook = Obj("FacebookManager").AddComponent<FacebookManager>();
		facebook.fbLoginButton = Obj("FacebookLoginButton", rewards.gameObject);
		facebook.description = Label("Description", share.gameObject);
		FontChanger fontChanger = Obj("FontPanel", settings.gameObject).AddComponent<FontChanger>();
		fontChanger.font = fallBack;
		Label("FontSample1", fontChanger.gameObject, "Aa");
		// FontHidden is created inactive, so GetComponentsInChildren without inactive objects
		// stops there and finds only FontSample1's Text under the panel.
		Label("FontSample2", Obj("FontHidden", fontChanger.gameObject, false), "Bb");
		FrameParticleToggle frame = Obj("Frame", capture.gameObject).AddComponent<FrameParticleToggle>();
		// FrameParticles is parented to the Frame object itself.
		frame.ps = Particles("FrameParticles", frame.gameObject);
	}
}
