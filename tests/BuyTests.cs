/*
 * Drives the shop flow through the game's singletons. Tapping a thumbnail goes through
 * GameManager.divRight, which opens the buy dialog for an item not yet owned and puts on an owned
 * one. Buy and Cancel call CoinsManager and then close the dialog. The assertions read sprite
 * names, coin balances and PlayerPrefs keys. Every test starts with 100 coins, since a 40-coin
 * shoe leaves 60.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuyTests : GameTest
{
	static GameManager Game { get { return GameManager.instance; } }

	static void Tap(string thumbnail)
	{
		Game.divRight(Get<Image>(thumbnail));
	}

	/// <summary>The Buy and Cancel buttons also close the dialog, as the editor wires them.</summary>
	static void Buy()
	{
		CoinsManager.instance.buyItem();
		MenuManager.instance.PlayStopInAnimation(Get<Animator>("BuyDialog"));
	}

	static void Cancel()
	{
		CoinsManager.instance.cancelBuy();
		MenuManager.instance.PlayStopInAnimation(Get<Animator>("BuyDialog"));
	}

	/// <summary>
	/// Returns null instead of throwing when the image has no sprite.
	/// </summary>
	static string Sprite(string name)
	{
		Image image = Get<Image>(name);
		return image.sprite == null ? null : image.sprite.name;
	}

	[Fact]
	public void BuyingAShoeShowsItWithItsBackImageThenPutsItOn()
	{
		Tap("Shoes_01");
		Assert.True(Get<Animator>("BuyDialog").GetBool("IsOpen"));
		Assert.Equal("Shoes_01", Sprite("BuyPreview"));
		Assert.Equal("Sback_01", Sprite("BuyBackShoes"));
		Assert.Equal("40", Get<Text>("BuyValue").text);
		Buy();
		// The balance is persisted under "Coins": 100 minus the 40 shown in BuyValue gives 60.
		Assert.Equal(60, PlayerPrefs.GetInt("Coins"));
		// Ownership is stored under a key made of the sprite name, a space and the tint's
		// ToString.
		Assert.True(PlayerPrefs.HasKey("Shoes_01 " + Color.white));
		Assert.True(Find("shoesContainerDressUp").activeSelf);
		Assert.Equal("Shoes_01", Sprite("shoesContainerDressUp"));
	}

	[Fact]
	public void ABackImageOnTheThumbnailAndATintMakeAnotherItem()
	{
		CoinsManager.instance.curCoins = 200;
		Tap("Dress_02");
		// The preview copies the back sprite from the thumbnail's child "Image". An item with no
		// shoe back sets BuyBackShoes to "Clear".
		Assert.Equal("Dress_02Back", Get<Image>("BuyPreview").transform.Find("Image").GetComponent<Image>().sprite.name);
		Assert.Equal("Clear", Sprite("BuyBackShoes"));
		Buy();
		Tap("Dress_01Pink");
		Buy();
		// Clearing the container lets the next tap show that an owned item is put on with no new
		// purchase.
		Get<Image>("dressesContainerDressUp").sprite = null;
		Tap("Dress_01Pink");
		// A tinted thumbnail puts on the base sprite Dress_01 with the thumbnail's colour.
		Assert.Equal("Dress_01", Sprite("dressesContainerDressUp"));
		Assert.Equal(Get<Image>("Dress_01Pink").color, Get<Image>("dressesContainerDressUp").color);
		// Two dresses at 60 each: 200 - 120 = 80, so the third tap charged nothing.
		Assert.Equal(200 - 60 - 60, CoinsManager.instance.curCoins);
		// Buying the pink tint does not mark the white variant as owned.
		Assert.False(PlayerPrefs.HasKey("Dress_01 " + Color.white));
	}

	[Fact]
	public void TooFewCoinsKeepsNothingAndCancelPutsNothingOn()
	{
		CoinsManager.instance.curCoins = 30;
		Tap("Dress_01");
		// 30 coins is below the 60-coin dress price, so the purchase fails without spending or
		// recording anything.
		Buy();
		Assert.Equal(30, CoinsManager.instance.curCoins);
		Assert.False(PlayerPrefs.HasKey("Dress_01 " + Color.white));
		Assert.False(Find("dressesContainerDressUp").activeSelf);

		Tap("Belts_01");
		Cancel();
		Assert.False(Find("beltsContainerDressUp").activeSelf);
		Assert.Equal(30, CoinsManager.instance.curCoins);
	}

	[Fact]
	public void BoughtMakeupIsWornAndComesBackOnTheNextStart()
	{
		// Makeup is shown first in a preview container next to the buy panel, not put on directly.
		Tap("Ui_face02");
		Assert.Equal("Ui_face02", Sprite("makeUpContainerPreview"));
		Assert.True(Find("buyPanelMain").activeSelf);
		Assert.Equal("15", Get<Text>("BuyValue").text);
		Buy();
		Assert.Equal("Ui_face02", Sprite("makeUpContainer"));
		Assert.Equal("Clear", Sprite("makeUpContainerPreview"));
		Assert.False(Find("buyPanelMain").activeSelf);
		Assert.Equal(85, CoinsManager.instance.curCoins);

		// Restart reloads the scene from PlayerPrefs, so the bought makeup is worn again.
		Restart();
		Assert.Equal("Ui_face02", Sprite("makeUpContainer"));
		Tap("Ui_face01");
		Buy();
		Tap("Ui_face02");
		Assert.Equal("Ui_face02", Sprite("makeUpContainer"));
		Assert.False(Get<Animator>("BuyDialog").GetBool("IsOpen"));
		// 85 minus 15 for Ui_face01 leaves 70. Tapping the owned Ui_face02 again charged nothing
		// and opened no dialog.
		Assert.Equal(70, CoinsManager.instance.curCoins);
	}

	[Fact]
	public void MakeupNotBoughtLeavesThePreview()
	{
		Tap("Ui_face01");
		Cancel();
		Assert.Equal("Clear", Sprite("makeUpContainerPreview"));
		Assert.False(Game.askToBuy);
		// With no coins, a failed Buy still resets both makeup containers to "Clear".
		CoinsManager.instance.curCoins = 0;
		Tap("Ui_face01");
		Buy();
		Assert.Equal("Clear", Sprite("makeUpContainer"));
		Assert.Equal("Clear", Sprite("makeUpContainerPreview"));
	}

	[Fact]
	public void ScreensLoadDressUpCaptureAndBack()
	{
		Tap("Ui_face01");
		Buy();
		// Passing false changes the screen at once.
		Game.loadClicked(false);
		Assert.Equal("DressLoading", MenuManager.instance.CurrentMenu.name);
		MenuManager.instance.ExitLoadMenu();
		Game.nextMainClicked(false);
		Assert.Equal("MainDressUp", MenuManager.instance.CurrentMenu.name);
		Assert.Equal("Ui_face01", Sprite("makeUpContainerDressUp"));
		Tap("Glass_02");
		Buy();
		Game.nextDressUpClicked(false);
		Assert.Equal("DressCapture", MenuManager.instance.CurrentMenu.name);
		Assert.Equal("Glass_02", Sprite("glassesContainerCapture"));
		Assert.Equal("Ui_face01", Sprite("makeUpContainerCapture"));
		Assert.False(Find("beltsContainerCapture").activeSelf);
		// Moving to the capture screen writes temp.png into persistentDataPath.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "temp.png")));
		Game.backDressUpClicked(false);
		Assert.Equal("MainCustomGirl", MenuManager.instance.CurrentMenu.name);
	}

	[Fact]
	public void AScreenTapWhileTheBuyDialogIsOpenRunsAfterBuyOrCancel()
	{
		Tap("Shoes_02");
		// Passing true while the dialog is open holds the screen change until the dialog is
		// answered, and then Game.current returns to Buttons.closed.
		Game.nextMainClicked(true);
		Assert.Equal("MainCustomGirl", MenuManager.instance.CurrentMenu.name);
		Cancel();
		Assert.Equal("MainDressUp", MenuManager.instance.CurrentMenu.name);
		Assert.Equal(Buttons.closed, Game.current);

		Tap("Shoes_02");
		Game.backDressUpClicked(true);
		CoinsManager.instance.curCoins = 0;
		// A failed purchase still runs the held back move.
		Buy();
		Assert.Equal("MainCustomGirl", MenuManager.instance.CurrentMenu.name);

		Tap("Shoes_02");
		Game.loadClicked(true);
		CoinsManager.instance.curCoins = 100;
		Buy();
		Assert.Equal("DressLoading", MenuManager.instance.CurrentMenu.name);
		Assert.Equal(Buttons.closed, Game.current);
	}
}
