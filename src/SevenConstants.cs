/// <summary>
/// PlayerPrefs keys, the save tag and messenger event names shared by the game's scripts.
/// </summary>
public static class SevenConstants
{
	// PlayerPrefs keys
	public const string SETTING_GRAPHIC_QUALITY_TOGGLE = "setting_graphic_quality_toggle";
	public const string SETTING_AUDIO_TOGGLE = "setting_audio_toggle";
	public const string SETTING_NOTIF_TOGGLE = "setting_notif_toggle";
	public const string LEVEL_ENERGY_REQ = "level_energy_req";
	public const string PLAYER_EQUIPPED_WEAPON_RESOURCE_NAME = "player_equipped_weapon_resource_name";

	// Tag of the player's save
	public const string playerSaveKey = "player_data";

	// Messenger events
	public const string eventPlayerTakeDmg = "eventPlayerTakeDmg";
	public const string eventQuestItemClick = "eventQuestItemClick";
	public const string eventInitNPC = "eventInitNPC";
	public const string eventQuestAddToQuestLog = "eventQuestAddToQuestLog";
	public const string eventQuestComplete = "eventQuestComplete";

	// Energy: one point comes back every TimeToRegenInMinutes, up to MAX_ENERGY_ALLOWED.
	public const int MAX_ENERGY_ALLOWED = 20;
	public const float TimeToRegenInMinutes = 5f;
}
