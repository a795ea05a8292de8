/*
 * Holds a consumable type set in the inspector; Start switches on it, listing only healPotion.
 */
using UnityEngine;

public class UIConsumablesScript : MonoBehaviour {
	public ConsumableType consumableType;
	// Use this for initialization
	void Start () 
	{
		switch (consumableType)
		{
			case ConsumableType.healPotion:
			break;
		}
	}
}
