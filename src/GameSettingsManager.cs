/*
 * Keeps three on/off preferences in PlayerPrefs as 1 or 0 and shows them on UI toggles. Start
 * loads each value, with a missing key read as 1 (on), sets its toggle and applies the audio
 * value. Each handler writes back only when the value changes, and the audio handler also
 * reapplies volume.
 */
using UnityEngine;

public class GameSettingsManager : MonoBehaviour {

    public UIToggle graphicToggle;
    public UIToggle audioToggle;
    public UIToggle notificationToggle;

    private int graphicSettingValue;
    private int audioSettingValue;
    private int notifSettingValue;

	void Start () {

        graphicSettingValue = PlayerPrefs.GetInt(SevenConstants.SETTING_GRAPHIC_QUALITY_TOGGLE, 1);
        audioSettingValue = PlayerPrefs.GetInt(SevenConstants.SETTING_AUDIO_TOGGLE, 1);
        notifSettingValue = PlayerPrefs.GetInt(SevenConstants.SETTING_NOTIF_TOGGLE, 1);

        // Any stored value other than 1, not only 0, shows as off.
        graphicToggle.value = graphicSettingValue == 1 ? true : false;
        audioToggle.value = audioSettingValue == 1 ? true : false;
        notificationToggle.value = notifSettingValue == 1 ? true : false;

        ApplyAudioSettings();
	}

    void ApplyAudioSettings()
    {
        // Audio is all or nothing: 1 gives full volume, and anything else mutes every sound.
        AudioListener.volume = (audioSettingValue == 1) ? 1f : 0f;
    }

    public void OnGraphicToggleStateChange(bool status)
    {
        int convertedStatusToInt = status ? 1 : 0;

        // An equal value skips the write, so calling with true while the field is already 1 does
        // nothing.
        if(this.graphicSettingValue != convertedStatusToInt)
        {
            this.graphicSettingValue = convertedStatusToInt;
            PlayerPrefs.SetInt(SevenConstants.SETTING_GRAPHIC_QUALITY_TOGGLE, this.graphicSettingValue);
        }
    }

    public void OnSoundToggleStateChange(bool status)
    {
        int convertedStatusToInt = status ? 1 : 0;

        if(this.audioSettingValue != convertedStatusToInt)
        {
            this.audioSettingValue = convertedStatusToInt;
            PlayerPrefs.SetInt(SevenConstants.SETTING_AUDIO_TOGGLE, this.audioSettingValue);
            ApplyAudioSettings();
        }
    }

    public void OnNotifToggleStateChange(bool status)
    {
        int convertedStatusToInt = status ? 1 : 0;

        if(this.notifSettingValue != convertedStatusToInt)
        {
            this.notifSettingValue = convertedStatusToInt;
            PlayerPrefs.SetInt(SevenConstants.SETTING_NOTIF_TOGGLE, this.notifSettingValue);
        }
    }
}
