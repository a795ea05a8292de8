using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the game's equipment, looked up by item id (quest rewards give these ids).
/// </summary>
public class ItemManager : MonoBehaviour
{
	public static ItemManager instance;

	public List<Equipment> equipment_list = new List<Equipment>{
		new Equipment(1, "Rusty Sword", "sword1", 1),
		new Equipment(2, "Sharpened Knife", "sword", 2),
		new Equipment(3, "Leather Armor", "chest", 2),
		new Equipment(4, "Chain Mail", "chest", 3),
		new Equipment(5, "Claymore", "sword", 4),
		new Equipment(6, "Winged Boots", "boots", 5),
	};

	void Awake()
	{
		instance = this;
	}

	public Equipment getEquipmentByItemId(int id)
	{
		for (int i = 0; i < equipment_list.Count; i++)
		{
			if (equipment_list[i].item_id == id)
			{
				return equipment_list[i];
			}
		}
		return null;
	}
}
