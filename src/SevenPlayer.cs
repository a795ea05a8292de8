/*
 * Holds the hero's item list and stats; WarriorScript reads stats through it and adds reward
 * items.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenPlayer : MonoBehaviour
{
	public List<Equipment> playerItems = new List<Equipment>();
	public SevenPlayerStats playerStats = new SevenPlayerStats();
}
