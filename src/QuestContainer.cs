/*
 * Quest definitions as data only; WarriorScript.getQuestReward turns a quest's rewards_list into
 * items and EXP.
 */
using System.Collections.Generic;

/// <summary>
/// The game's quests. Each instance builds its own list.
/// </summary>
public class QuestContainer
{
	/// <summary>
	/// Quest 2, for example, pays equipment id 3 (Leather Armor in ItemManager's list) plus 150
	/// EXP; quest 3 pays id 5, the Claymore, plus 500 EXP.
	/// </summary>
	public List<QuestVO> quest_list = new List<QuestVO>{
		new QuestVO(1, "Slime Hunter", "Slimes are spreading through the forest. Slay ten of them.", "Slimes slain:", 10,
			new QuestRewardVO(9999, 100, 0)),
		new QuestVO(2, "Bone Collector", "Bring back five bones from the skeletons of the desert.", "Bones collected:", 5,
			new QuestRewardVO(9997, 1, 3), new QuestRewardVO(9999, 150, 0)),
		new QuestVO(3, "The Skeleton King", "Defeat the Skeleton King in his tomb.", "Skeleton King defeated:", 1,
			new QuestRewardVO(9997, 1, 5), new QuestRewardVO(9998, 500, 0)),
	};
}
