/// <summary>
/// The hero's stats, one for each label of the stats page, with their starting values.
/// </summary>
public class SevenPlayerStats
{
	public string name = "Ryu";

	public int str = 10;
	public int vit = 10;
	public int dex = 10;
	public int intel = 10;
	public int luk = 5;

	public int exp = 0;
	public int expToNextLevel = 100;
	public int hp = 100;
	public int level = 1;

	public int damage = 20;
	public int critical = 5;
	public int hit = 90;
	public int dodge = 5;
	public int def = 5;
}
