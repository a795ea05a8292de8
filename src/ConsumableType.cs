/// <summary>
/// Names the kinds of consumable; healPotion is its one member.
/// </summary>
public enum ConsumableType
{
	healPotion
}
