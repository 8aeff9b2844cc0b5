/*
 * Checks the Facebook flow, sharing, save slots and the clothes back layer. Facebook and Android
 * activity calls show up as console lines, which are counted with Regex to prove how often a call
 * ran. Calls that finish later are completed by Run.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SharingTests : GameTest
{
	static FacebookManager Facebook { get { return Get<FacebookManager>("FacebookManager"); } }

	[Fact]
	public void FacebookLoginPaysOnceAndHidesTheButton()
	{
		Facebook.LogInToFacebook();
		Run(0.1f);
		// The login finishes during Run and pays the 50-coin FacebookReward once: 100 + 50 = 150.
		Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
		Assert.False(Find("FacebookLoginButton").activeSelf);
		Restart();
		Assert.False(Find("FacebookLoginButton").activeSelf);
		Assert.Equal(150, CoinsManager.instance.curCoins);
	}

	[Fact]
	public void PostImageAsksForPublishActionsOnceThenUploadsTheCaptureWithTheTypedDescription()
	{
		// Going to the capture screen first makes the image that gets posted.
		GameManager.instance.nextDressUpClicked(false);
		Get<Text>("Description").text = "My new dress";
		// SetDescription copies the typed text, and it is used as the photo message.
		Facebook.SetDescription();
		Facebook.LogInToFacebook();
		Run(0.1f);
		Facebook.PostImage();
		Run(0.1f);
		Assert.Single(Regex.Matches(Output, "FB.Login publish_actions"));
		Assert.Contains("FB.API POST me/photos message=My new dress, image=DressUp2D.png (67 bytes)", Output);
		Assert.Contains("currentActivity.ShowAlert(Image posted!!!)", Output);
		Assert.Equal(string.Empty, Get<Text>("Description").text);

		Facebook.PostImage();
		// The publish permission is asked for once only. A second post still shows the alert, so
		// there are 2 ShowAlert lines.
		Assert.Single(Regex.Matches(Output, "FB.Login publish_actions"));
		Assert.Equal(2, Regex.Matches(Output, "ShowAlert").Count);
	}

	[Fact]
	public void DecliningPublishActionsAsksOnlyOnceAndPostsNothing()
	{
		// Makes the login refuse this permission, so PostImage asks once and uploads nothing.
		FB.declines.Add("publish_actions");
		Facebook.LogInToFacebook();
		Run(0.1f);
		Facebook.PostImage();
		Run(1);
		Assert.Single(Regex.Matches(Output, "FB.Login publish_actions"));
		Assert.DoesNotContain("me/photos", Output);
	}

	[Fact]
	public void ShareToHandsTheCaptureToTheActivity()
	{
		string temp = Application.persistentDataPath + "/temp.png";
		Facebook.ShareTo("ShareToInstagram");
		Facebook.ShareTo("ShareToTwitter");
		// Both targets get the temp.png path in persistentDataPath and the title "Dress Up 2D".
		Assert.Contains("currentActivity.ShareToInstagram(" + temp + ", Dress Up 2D)", Output);
		Assert.Contains("currentActivity.ShareToTwitter(" + temp + ", Dress Up 2D)", Output);
	}

	[Fact]
	public void UsedSlotsShowTheirPreviewAndDeleteSaveEmptiesOne()
	{
		PlayerPrefs.SetInt("Save2", 1);
		PlayerPrefs.SetInt("Save4", 1);
		Application.CaptureScreenshot("Save2.png");
		// A slot is in use when its PlayerPrefs flag is 1. Its preview is loaded from SaveN.png if
		// that file exists and is left null otherwise.
		Get<SavesManager>("SavesManager").checkForSaved();
		Assert.True(Find("delSave2").activeSelf);
		Assert.True(Find("loadSave2").activeSelf);
		Assert.Equal(1, Get<Image>("imgSave2").sprite.texture.width);
		Assert.False(Find("loadSave1").activeSelf);
		Assert.True(Find("loadSave4").activeSelf);
		Assert.Null(Get<Image>("imgSave4").sprite);

		// deleteSave hides the slot, clears the preview, deletes the file and sets the flag to 0.
		Get<SavesManager>("SavesManager").deleteSave("Save2");
		Assert.False(Find("loadSave2").activeSelf);
		Assert.Null(Get<Image>("imgSave2").sprite);
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Save2.png")));
		Assert.Equal(0, PlayerPrefs.GetInt("Save2"));
	}

	[Fact]
	public void ClothesBackLayerIsOrderedByXFollowsTheFrontPanelAndClosesWithTheVeil()
	{
		ClothesBackground back = ClothesBackground.instance;
		// getImages returns the back images ordered by x position.
		Assert.Equal(new[] { "Cback_01", "Cback_02", "Cback_03" }, back.getImages().Select(i => i.sprite.name));
		back.setPosition(2);
		Assert.Equal("Cback_03", back.getBackImage().sprite.name);
		back.frontPanel.anchoredPosition = new Vector2(-250, 0);
		back.GetComponent<Animator>().SetBool("IsOpen", true);
		// After a frame the back panel has taken the front panel's x and IsOpen is false again.
		Run(0.1f);
		Assert.Equal(-250, back.panel.anchoredPosition.x);
		Assert.False(back.GetComponent<Animator>().GetBool("IsOpen"));
	}
}
