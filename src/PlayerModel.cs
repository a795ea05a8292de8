using System.Collections.Generic;

/// <summary>
/// The player's save, stored as encrypted JSON (Newtonsoft.Json).
/// </summary>
public class PlayerModel
{
	public int energy;
	public int weaponLevel;
	public int armorLevel;
	public int healthLevel;
	public int attackOrb;
	public int defenseOrb;
	public int healthOrb;
	public int runes;
	public int healthPotion;
	public List<int> collected_weapons;
}
