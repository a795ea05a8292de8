/*
 * Checks that the settings toggles start on, that turning sound off silences the listener and that
 * turning notifications off is stored in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : EngineTest
{
	[Fact]
	public void TogglesAreSavedAndTheSoundSwitchMutes()
	{
		GameObject go = Make("settings");
		GameSettingsManager settings = go.AddComponent<GameSettingsManager>();
		settings.graphicToggle = Add<UIToggle>("graphic", go.transform);
		settings.audioToggle = Add<UIToggle>("audio", go.transform);
		settings.notificationToggle = Add<UIToggle>("notif", go.transform);
		go.SetActive(true);
		Run(0.1f);
		Assert.True(settings.audioToggle.value);
		Assert.Equal(1f, AudioListener.volume);

		settings.OnSoundToggleStateChange(false);
		settings.OnNotifToggleStateChange(false);
		Assert.Equal(0f, AudioListener.volume);
		// With a fallback of 1, reading 0 shows the handler stored the value.
		Assert.Equal(0, PlayerPrefs.GetInt(SevenConstants.SETTING_NOTIF_TOGGLE, 1));
	}
}
