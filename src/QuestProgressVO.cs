/// <summary>
/// The player's progress on one quest, saved with XmlSerializer.
/// </summary>
public class QuestProgressVO
{
	public int quest_id;
	public bool is_completed;
	public int req_qty;
	public int collected_qty;
	public bool isClaimedReward;
}
