/*
 * LanguageManager.LoadLanguage takes a code such as "_ru". It fills the labels, picks a font for
 * the language and saves the code under "language", so Restart applies it again. A first start is
 * English with the Regular font and the English flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : GameTest
{
	static LanguageManager Language { get { return Get<LanguageManager>("LanguageManager"); } }

	[Fact]
	public void FirstStartIsEnglishAndLoadLanguageFillsTheLabels()
	{
		Assert.Equal("_eng", PlayerPrefs.GetString("language"));
		// The loading text is stored in PlayerPrefs too, presumably for another scene to read.
		Assert.Equal("Loading...", PlayerPrefs.GetString("loadingText"));
		Assert.Equal("flag_eng", Get<Image>("Flag").sprite.name);
		Assert.Equal("Regular", Get<Text>("ExitTitle").font.name);

		Language.LoadLanguage("_ru");
		Assert.Equal("Загрузить", Get<Text>("LoadButton2").text);
		Assert.Equal("Ежедневная награда", Get<Text>("DailyRewardTitle").text);
		Assert.Equal("Оцените нас", Get<Text>("RateUs").text);
		// Russian labels use the Fallback font.
		Assert.Equal("Fallback", Get<Text>("RateUs").font.name);
		Restart();
		Assert.Equal("Выход", Get<Text>("ExitTitle").text);
	}

	[Fact]
	public void KoreanTakesItsFontAndACodeWithoutAFileChangesNoLabel()
	{
		Language.LoadLanguage("_ko");
		Assert.Equal("Korean", Get<Text>("SavedTitle").font.name);
		Language.LoadLanguage("_xx");
		// A code with no language file changes neither the text nor the font from the previous
		// load.
		Assert.Equal("저장됨!", Get<Text>("SavedTitle").text);
		Assert.Equal("Korean", Get<Text>("SavedTitle").font.name);
		Language.LoadLanguage("_eng");
		// Going back to English restores the Regular font as well as the English text.
		Assert.Equal("Regular", Get<Text>("SavedTitle").font.name);
		Assert.Equal("Saved!", Get<Text>("SavedTitle").text);
	}

	[Fact]
	public void ArabicLabelsAreShapedAndInDisplayOrder()
	{
		Language.LoadLanguage("_ar");
		// "قيمنا": qaf initial, yeh, meem and noon medial, alef final, written right to left
		Assert.Equal("\uFE8E\uFEE8\uFEE4\uFEF4\uFED7", Get<Text>("RateUs").text);
		// "لا يوجد مكان": the lam-alef ligature; waw and alef join no letter after them
		Assert.Equal("\uFEE5\uFE8E\uFEDC\uFEE3 \uFEAA\uFE9F\uFEEE\uFEF3 \uFEFB", Get<Text>("NoPlaceTitle").text);
		// In Arabic the dots of the loading text come first, in display order.
		Assert.StartsWith("...", PlayerPrefs.GetString("loadingText"));
	}

	[Fact]
	public void SetFlagNameKeepsTheFlagForTheNextStart()
	{
		// The flag sprite is chosen from the tapped image and saved, so Restart shows it again.
		Language.SetFlagName(Get<Image>("Flag_ko"));
		Assert.Equal("flag_ko", Get<Image>("Flag").sprite.name);
		Restart();
		Assert.Equal("flag_ko", Get<Image>("Flag").sprite.name);
	}

	[Fact]
	public void FontChangerReachesHiddenTextsAndTheFrameParticlesToggle()
	{
		Get<FontChanger>("FontPanel").ChangeFont();
		// ChangeFont also reaches inactive children, since the search passes true.
		Assert.All(Find("FontPanel").GetComponentsInChildren<Text>(true), t => Assert.Equal("Fallback", t.font.name));
		FrameParticleToggle frame = Get<FrameParticleToggle>("Frame");
		frame.PlayParticle();
		Assert.True(Get<ParticleSystem>("FrameParticles").isPlaying);
		frame.StopParticle();
		Assert.False(Get<ParticleSystem>("FrameParticles").isPlaying);
	}
}
