public class Equipment
{
	public int item_id;
	public string name;
	public string spriteName;
	// 1 (common) to 5; the inventory grid colours items by it.
	public int rarity;
	// Slot in the inventory grid, set when the grid is drawn.
	public int invId;

	public Equipment()
	{
	}

	public Equipment(int item_id, string name, string spriteName, int rarity)
	{
		this.item_id = item_id;
		this.name = name;
		this.spriteName = spriteName;
		this.rarity = rarity;
	}
}
