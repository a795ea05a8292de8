using UnityEngine;
using System.Collections;

/// <summary>
/// Damage the player deals to an enemy. data holds [0] int[]{hit, damage, crit}, [1] the attack
/// type string, [2] whether it can stun (bool) and [3] the source GameObject.
/// </summary>
public class PlayerDamageVO
{
	public GameObject target;
	public ArrayList data;

	public PlayerDamageVO(GameObject target, ArrayList data)
	{
		this.target = target;
		this.data = data;
	}
}
