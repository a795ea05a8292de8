using UnityEngine;
using System.Collections;

/// <summary>
/// A boss that teleports every teleportInterval seconds after a charge, unless a particle in its
/// teleport bounds cancels it, and takes the hero's "ApplyDamage".
/// </summary>
public class EnemyBossAI : MonoBehaviour
{
	public int hp = 100;
	public float teleportInterval = 10f;
	public float teleportChargeTime = 2f;
	public Transform teleportTarget;
	public bool isTeleporting;

	float nextTeleportTime;

	void Start()
	{
		nextTeleportTime = Time.time + teleportInterval;
	}

	void Update()
	{
		if (!isTeleporting && Time.time >= nextTeleportTime)
		{
			nextTeleportTime = Time.time + teleportInterval;
			StartCoroutine("teleportSequence");
		}
	}

	IEnumerator teleportSequence()
	{
		isTeleporting = true;
		yield return new WaitForSeconds(teleportChargeTime);
		if (teleportTarget)
		{
			transform.position = teleportTarget.position;
		}
		isTeleporting = false;
	}

	public void CancelTeleportSequence()
	{
		StopCoroutine("teleportSequence");
		isTeleporting = false;
	}

	// data[0] is int[]{hit rating, damage, crit}; the hit lands with the rating's chance out of 100.
	public void ApplyDamage(PlayerDamageVO vo)
	{
		int[] atk = (int[])vo.data[0];
		if (Random.Range(0, 100) < atk[0])
		{
			hp -= atk[1];
			GameManager.instance.TotalDamageInLevel += atk[1];
		}
	}
}
