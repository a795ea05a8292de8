/// <summary>
/// Holds string identifiers as public constants, one for a leaderboard and twenty-three for
/// achievements, so callers use field names instead of repeating the literal text.
/// </summary>
public static class DSConstants
{
	/// <summary>
	/// Being const, each value is copied into every calling assembly at compile time, so a changed
	/// string takes effect there only after those callers are rebuilt.
	/// </summary>
	public const string leaderboard_highest_damage_ever = "LEADERBOARD_ID_HIGHEST_DAMAGE_EVER";
	/// <summary>
	/// The achievement fields follow no grouping or tier order; related ones such as the orb
	/// gatherer and collector pairs are scattered, so find them by name.
	/// </summary>
	public const string achievement_chain_mail = "ACHIEVEMENT_ID_CHAIN_MAIL";
	public const string achievement_forest_conqueror = "ACHIEVEMENT_ID_FOREST_CONQUEROR";
	public const string achievement_desert_conqueror = "ACHIEVEMENT_ID_DESERT_CONQUEROR";
	public const string achievement_endurance_i = "ACHIEVEMENT_ID_ENDURANCE_I";
	public const string achievement_new_adventure = "ACHIEVEMENT_ID_NEW_ADVENTURE";
	public const string achievement_defense_orb_gatherer = "ACHIEVEMENT_ID_DEFENSE_ORB_GATHERER";
	public const string achievement_training_starts = "ACHIEVEMENT_ID_TRAINING_STARTS";
	public const string achievement_health_orbs = "ACHIEVEMENT_ID_HEALTH_ORBS";
	public const string achievement_sharpened_knife = "ACHIEVEMENT_ID_SHARPENED_KNIFE";
	public const string achievement_health_orb_gatherer = "ACHIEVEMENT_ID_HEALTH_ORB_GATHERER";
	public const string achievement_health_orb_collector = "ACHIEVEMENT_ID_HEALTH_ORB_COLLECTOR";
	/// <summary>
	/// Keep every value distinct, since code comparing IDs could not tell two fields with the same
	/// string apart.
	/// </summary>
	public const string achievement_endurance_ii = "ACHIEVEMENT_ID_ENDURANCE_II";
	public const string achievement_attack_orb_gatherer = "ACHIEVEMENT_ID_ATTACK_ORB_GATHERER";
	public const string achievement_defense_orbs = "ACHIEVEMENT_ID_DEFENSE_ORBS";
	public const string achievement_claymore = "ACHIEVEMENT_ID_CLAYMORE";
	public const string achievement_attack_orbs = "ACHIEVEMENT_ID_ATTACK_ORBS";
	public const string achievement_master_adventurer = "ACHIEVEMENT_ID_MASTER_ADVENTURER";
	public const string achievement_attack_orb_collector = "ACHIEVEMENT_ID_ATTACK_ORB_COLLECTOR";
	public const string achievement_leather_armor = "ACHIEVEMENT_ID_LEATHER_ARMOR";
	public const string achievement_amateur_adventurer = "ACHIEVEMENT_ID_AMATEUR_ADVENTURER";
	public const string achievement_defense_orb_collector = "ACHIEVEMENT_ID_DEFENSE_ORB_COLLECTOR";
	public const string achievement_noob_no_more = "ACHIEVEMENT_ID_NOOB_NO_MORE";
	public const string achievement_first_3_stars = "ACHIEVEMENT_ID_FIRST_3_STARS";
}
