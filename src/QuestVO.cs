using System.Collections.Generic;

public class QuestVO
{
	public int id;
	public string name;
	public string description;
	// Shown before the progress, e.g. "Slimes slain: 3/10".
	public string questReqPrefix;
	public int req_qty;
	public List<QuestRewardVO> rewards_list = new List<QuestRewardVO>();

	public QuestVO()
	{
	}

	public QuestVO(int id, string name, string description, string questReqPrefix, int req_qty, params QuestRewardVO[] rewards)
	{
		this.id = id;
		this.name = name;
		this.description = description;
		this.questReqPrefix = questReqPrefix;
		this.req_qty = req_qty;
		rewards_list.AddRange(rewards);
	}
}

/// <summary>
/// item_type 9997 is equipment (item_id is an ItemManager item id); 9998 and 9999 are EXP.
/// </summary>
public class QuestRewardVO
{
	public int item_type;
	public int qty;
	public int item_id;

	public QuestRewardVO()
	{
	}

	public QuestRewardVO(int item_type, int qty, int item_id)
	{
		this.item_type = item_type;
		this.qty = qty;
		this.item_id = item_id;
	}
}
