/*
 * Exercises MenuManager. It keeps one current Menu, keeps at most one pop-up in openObject, lets
 * "in" panels stay open next to that pop-up, and deactivates closed panels after a delay. Run
 * advances engine time, so the tests can check the delayed deactivations and the particle start.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static MenuManager Menus { get { return MenuManager.instance; } }

	[Fact]
	public void LoadingSceneHandsOnToGameScene()
	{
		Application.LoadLevel("Loading");
		Assert.Equal("Loading", MenuManager.instance.CurrentMenu.name);
		// The Loading scene switches to GameScene within half a second.
		Run(0.5f);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal("MainCustomGirl", MenuManager.instance.CurrentMenu.name);
	}

	[Fact]
	public void ShowMenuOpensItAndPlaysOnlyItsParticles()
	{
		Menus.ShowMenu(Get<Menu>("MainDressUp"));
		Assert.False(Get<Menu>("MainCustomGirl").IsOpen);
		Assert.True(Get<Menu>("MainDressUp").IsOpen);
		Run(1.3f);
		Assert.True(Get<ParticleSystem>("DressUpParticles1").isPlaying);
		// By 1.3 s only the particles of the menu that is now shown are playing.
		Assert.False(Get<ParticleSystem>("MainParticles1").isPlaying);

		Menus.ShowLoadMenu(Get<Menu>("DressLoading"));
		Assert.True(Get<Menu>("DressLoading").IsOpen);
		// ExitLoadMenu deactivates the loading menu and goes back to the menu that was current
		// before it.
		Menus.ExitLoadMenu();
		Assert.False(Find("DressLoading").activeSelf);
		Assert.Equal("MainDressUp", Menus.CurrentMenu.name);

		Menus.CloseMenu(Get<Menu>("MainDressUp"));
		Assert.False(Get<Menu>("MainDressUp").IsOpen);
	}

	[Fact]
	public void MapBottomAndStoryTakeIndicesNineAndTen()
	{
		Menus.ShowMenuMapBottom();
		// Showing MapBottom deactivates MainCustomGirl. Showing Story then closes MapBottom and
		// makes Story current.
		Assert.False(Find("MainCustomGirl").activeSelf);
		Assert.True(Get<Menu>("MapBottom").IsOpen);
		Menus.ShowMenuStory();
		Assert.False(Get<Menu>("MapBottom").IsOpen);
		Assert.True(Find("Story").activeSelf);
		Assert.Equal("Story", Menus.CurrentMenu.name);
	}

	[Fact]
	public void ObjectsAnimationsAndSceneLoadsWithBadNames()
	{
		Menus.DisableObject(Find("Frame"));
		Assert.False(Find("Frame").activeSelf);
		Menus.EnableObject(Find("Frame"));
		Assert.True(Find("Frame").activeSelf);
		Menus.PlayAnimation("Shine");
		Assert.Contains("Animator MenuManager trigger Shine", Output);
		Menus.LoadScene(string.Empty);
		Menus.LoadSceneAsync("Nowhere");
		// An empty or unknown scene name logs "Can't load scene" and leaves GameScene loaded.
		Assert.Contains("Can't load scene: Level name to set", Output);
		Assert.Contains("Can't load scene: Scene 'Nowhere'", Output);
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void OnePopUpIsOpenAtATimeAndClosedOnesDeactivateASecondLater()
	{
		Menus.PlayOpenAnimation(Get<Animator>("SettingsPanel"));
		Menus.PlayOpenAnimation(Get<Animator>("SharePanel"));
		// Opening a second pop-up closes the first one.
		Assert.False(Get<Animator>("SettingsPanel").GetBool("IsOpen"));
		Assert.True(Get<Animator>("SharePanel").GetBool("IsOpen"));
		Run(1.1f);
		// The closed pop-up is deactivated about a second later.
		Assert.False(Find("SettingsPanel").activeSelf);

		Menus.PlayOpenAnimation(Get<Animator>("SharePanel"));
		// Opening the pop-up that is already open closes it and clears openObject.
		Assert.False(Get<Animator>("SharePanel").GetBool("IsOpen"));
		Assert.Null(Menus.openObject);
	}

	[Fact]
	public void InPanelsStayOpenBesideThePopUpUntilTheMenuChanges()
	{
		Menus.PlayOpenAnimation(Get<Animator>("SharePanel"));
		Menus.PlayOpenInAnimation(Get<Animator>("LanguagePanel"));
		Assert.True(Get<Animator>("SharePanel").GetBool("IsOpen"));
		// An "in" panel does not close the pop-up, and opening it a second time closes it.
		Menus.PlayOpenInAnimation(Get<Animator>("LanguagePanel"));
		Assert.False(Get<Animator>("LanguagePanel").GetBool("IsOpen"));

		Menus.PlayOpenInAnimation(Get<Animator>("LanguagePanel"));
		// Changing the menu closes both the pop-up and the "in" panel.
		Menus.PlayStopAnimationChangeMenu();
		Assert.False(Find("SharePanel").activeSelf);
		Assert.False(Find("LanguagePanel").activeSelf);
	}

	[Fact]
	public void SavedNotificationClosesItselfAfterTwoAndAHalfSeconds()
	{
		Menus.PlayOpenInAnimation(Get<Animator>("SavedNotification"));
		Run(2.4f);
		Assert.True(Get<Animator>("SavedNotification").GetBool("IsOpen"));
		Run(0.2f);
		// It closes itself between 2.4 s and 2.6 s and is deactivated within another 1.1 s.
		Assert.False(Get<Animator>("SavedNotification").GetBool("IsOpen"));
		Run(1.1f);
		Assert.False(Find("SavedNotification").activeSelf);
	}
}
