/*
 * Runs a trap that attacks on a fixed cycle. Update starts an attack whenever canAttack is true.
 * One coroutine blocks new attacks for attackFrequency seconds, and another plays the attack
 * animation and opens a damage window in the second half of the clip. ApplyDamage, called from the
 * trap's collider script, broadcasts player damage only while that window is open.
 */
using UnityEngine;
using System.Collections;

public class TrapperTowerScript : MonoBehaviour {

	public GameObject trapperGameObject;
	public float attackFrequency = 5;
	public AnimationClip attackClip;
	
	public int hitRating = 50;
	public int damage = 10;
	public int critRating = 5;
	
	protected Animator animator;

	private bool canAttack;
	private bool canDamagePlayer;

	// Use this for initialization
	void Start () 
	{
		animator = (Animator)trapperGameObject.GetComponent("Animator");
        canAttack = true;
	}

    private void Attack()
    {
		// attackDelay clears canAttack before its first yield, so the next Update does not start a
		// second attack.
		StartCoroutine(attackDelay());
		StartCoroutine(damageCoroutine());
    }

	private IEnumerator attackDelay()
	{
		canAttack = false;
		yield return new WaitForSeconds(attackFrequency);
		canAttack = true;
	}

	private IEnumerator damageCoroutine()
	{
		animator.SetBool("canAttack", true);
		// For example, a 1.2 second clip opens the damage window from 0.6 to 1.2 seconds after the
		// attack starts.
		yield return new WaitForSeconds(attackClip.length/2f);
		canDamagePlayer = true;
		yield return new WaitForSeconds(attackClip.length/2f);
		animator.SetBool("canAttack", false);	
		canDamagePlayer = false;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(canAttack)
			Attack ();
	}

	public void ApplyDamage()
	{
		if(canDamagePlayer)
		{
			// The payload array holds hitRating first, then damage.
			Messenger.Broadcast<EnemyDamageVO>(SevenConstants.eventPlayerTakeDmg, new EnemyDamageVO (PlayerManager.use.mPlayer, new int[]{hitRating,damage}));
		}
	}

}
