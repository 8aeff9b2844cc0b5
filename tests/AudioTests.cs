using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
	[Fact]
	public void ToggleAudioTurnsSoundOffAndOnAndKeepsIt()
	{
		Find("AudioManager").GetComponent<AudioManager>().toggleAudio();
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Find("AudioOff").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
		Find("AudioManager").GetComponent<AudioManager>().toggleAudio();
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Find("AudioOff").activeSelf);
	}
}
