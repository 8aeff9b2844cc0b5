/*
 * Covers the coin label, sound, prices, the daily reward and paid links. The daily reward state
 * lives in the PlayerPrefs keys "Reward", a time string, and "Day", and is checked on each scene
 * load. So the tests write those keys and then call Restart. Sounds and opened links are checked
 * through lines in the captured console output.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinsTests : GameTest
{
	static CoinsManager Coins { get { return CoinsManager.instance; } }

	[Fact]
	public void ToggleAudioTurnsSoundOffAndOnAndKeepsIt()
	{
		Get<AudioManager>("AudioManager").toggleAudio();
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Find("AudioOff").activeSelf);
		Restart();
		// The mute setting survives a Restart.
		Assert.Equal(0, AudioListener.volume);
		Get<AudioManager>("AudioManager").toggleAudio();
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Find("AudioOff").activeSelf);
	}

	[Fact]
	public void EachSoundPlaysItsObject()
	{
		AudioManager.PlayClick();
		AudioManager.PlayShutter();
		AudioManager.PlayBuy();
		AudioManager.PlayPopout();
		AudioManager.PlayAddMoney();
		Get<AudioManager>("AudioManager").PlayThumbnail();
		foreach (string sound in new[] { "Click", "Shutter", "Buy", "Popout", "AddMoney" }) {
			// Each static Play method logs its AudioSource under the name "Sound" plus the sound's
			// name.
			Assert.Contains("AudioSource Sound" + sound + " plays", Output);
		}
	}

	[Fact]
	public void LabelsShowEachPanelsPriceAndTheRewards()
	{
		Assert.Equal("40", Find("Shoes_01").transform.Find("Price").GetComponent<Text>().text);
		Assert.Equal("35", Find("Hairs_02").transform.Find("Price").GetComponent<Text>().text);
		Assert.Equal("50", Get<Text>("FacebookReward").text);
		Assert.Equal(60, CenaManager.instance.GetPrice("Dresses"));
		// An empty panel name and "MakeUpPanel" both fall back to the makeUp price.
		Assert.Equal(CenaManager.instance.makeUp, CenaManager.instance.GetPrice(string.Empty));
		Assert.Equal(CenaManager.instance.makeUp, CenaManager.instance.GetPrice("MakeUpPanel"));
	}

	[Fact]
	public void CoinLabelCountsUpAndDownToTheBalance()
	{
		Assert.Equal("100", Get<Text>("Coins").text);
		Coins.curCoins = 150;
		Run(0.1f);
		int shown = int.Parse(Get<Text>("Coins").text);
		// After 0.1 s the label sits strictly between the old and new balance, so it counts rather
		// than jumps. One more second brings it exactly to 150.
		Assert.InRange(shown, 101, 149);
		Run(1);
		Assert.Equal("150", Get<Text>("Coins").text);
		Coins.curCoins = 20;
		Run(0.1f);
		// Counting down from 150 to 20 takes up to two seconds.
		Assert.InRange(int.Parse(Get<Text>("Coins").text), 21, 149);
		Run(2);
		Assert.Equal("20", Get<Text>("Coins").text);
	}

	[Fact]
	public void FirstStartOpensTheFirstDayAndAddRewardPaysIt()
	{
		Assert.True(Get<Animator>("DailyReward").GetBool("IsOpen"));
		// A first start opens the reward dialog and stores Tuesday, which pays Day1's 30 coins,
		// giving 130.
		Assert.Equal((int)Day.Tuesday, PlayerPrefs.GetInt("Day"));
		Coins.PlayDay();
		Assert.True(Find("Day1").activeSelf);
		Coins.addReward();
		Assert.Equal(130, Coins.curCoins);
		Restart();
		Assert.Equal(130, Coins.curCoins);
		Assert.False(Find("DailyReward").activeSelf);
	}

	static void StartAfter(double hours, Day day)
	{
		// Writes the last reward time back-dated by the given hours, using the current culture's
		// DateTime.ToString format.
		PlayerPrefs.SetString("Reward", DateTime.Now.AddHours(-hours).ToString());
		PlayerPrefs.SetInt("Day", (int)day);
		Restart();
	}

	/// <summary>
	/// After a 30-hour gap the stored day moves one step: Tuesday maps to Day1 (30) and so on up to
	/// Monday for Day5 (300). Friday wraps round to Monday.
	/// </summary>
	[Theory]
	[InlineData(Day.Monday, 30, Day.Tuesday, "Day1")]
	[InlineData(Day.Tuesday, 60, Day.Wednesday, "Day2")]
	[InlineData(Day.Wednesday, 90, Day.Thursday, "Day3")]
	[InlineData(Day.Thursday, 120, Day.Friday, "Day4")]
	[InlineData(Day.Friday, 300, Day.Monday, "Day5")]
	public void NextDayPaysTheStreak(Day stored, int reward, Day next, string shown)
	{
		StartAfter(30, stored);
		Assert.True(Get<Animator>("DailyReward").GetBool("IsOpen"));
		Assert.Equal((int)next, PlayerPrefs.GetInt("Day"));
		Coins.PlayDay();
		Assert.True(Find(shown).activeSelf);
		Coins.addReward();
		Assert.Equal(100 + reward, Coins.curCoins);
	}

	[Fact]
	public void UnderADayNothingOpensAndTwoDaysStartOver()
	{
		// Under 24 hours no dialog opens and Day stays as it was.
		StartAfter(10, Day.Thursday);
		Assert.False(Find("DailyReward").activeSelf);
		Assert.Equal((int)Day.Thursday, PlayerPrefs.GetInt("Day"));

		StartAfter(50, Day.Thursday);
		// After 50 hours the streak starts over at Tuesday, which is Day1.
		Assert.Equal((int)Day.Tuesday, PlayerPrefs.GetInt("Day"));
		Coins.PlayDay();
		Assert.True(Find("Day1").activeSelf);
		Coins.addReward();
		Assert.Equal(130, Coins.curCoins);
	}

	[Fact]
	public void ARewardTimeSavedUnderOneCultureIsReadUnderAnother()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try {
			CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
			StartAfter(50, Day.Thursday);
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Restart();
		} finally {
			// Restores the culture so later tests run under the one they started with.
			CultureInfo.CurrentCulture = culture;
		}
		Assert.DoesNotContain("Exception", Output);
		Assert.False(Find("DailyReward").activeSelf);
	}

	[Fact]
	public void VisitPageAndEachDownloadLinkPayOnce()
	{
		// The page visit pays 10 coins at once and saves the balance.
		Coins.visitPageReward();
		Assert.Equal(110, PlayerPrefs.GetInt("Coins"));
		DownloadInstallManager.instance.DownloadInstall();
		Assert.Contains("Application.OpenURL https://apps.example.com/first-app", Output);
		EngineLoop.Pause(true);
		// Each link pays 20 coins on the first resume after it was opened. A second unpause pays
		// nothing more, so the balance is 110 + 20 = 130.
		EngineLoop.Pause(false);
		EngineLoop.Pause(false);
		Assert.Equal(130, Coins.curCoins);
		DownloadInstallManager.instance.DownloadInstall();
		Assert.Contains("Application.OpenURL https://apps.example.com/second-app", Output);
		EngineLoop.Pause(false);
		Assert.Equal(150, Coins.curCoins);
		// Once both links are paid, the button hides.
		Assert.False(Find("DownloadInstallButton").activeSelf);
	}

	[Fact]
	public void DownloadButtonHidesOnceEveryLinkIsUsedAlsoAfterARestart()
	{
		// A link counts as used when an int stored under its own text is set.
		PlayerPrefs.SetInt("https://apps.example.com/first-app", 1);
		PlayerPrefs.SetInt("https://apps.example.com/second-app", 1);
		DownloadInstallManager.instance.DownloadInstall();
		Assert.False(Find("DownloadInstallButton").activeSelf);
		Assert.DoesNotContain("Application.OpenURL", Output);
		Restart();
		Assert.False(Find("DownloadInstallButton").activeSelf);
	}
}
