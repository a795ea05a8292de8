using UnityEngine;

/// <summary>
/// Damage an enemy deals to the player: data is {hit rating, damage}.
/// </summary>
public class EnemyDamageVO
{
	public GameObject target;
	public int[] data;

	public EnemyDamageVO(GameObject target, int[] data)
	{
		this.target = target;
		this.data = data;
	}
}
