/*
 * Connects the warrior's hit box trigger to its WarriorScript. An enemy hit box inside the trigger
 * starts the attack animation when the warrior is not already attacking, and the enemy is added to
 * the targets list. When the enemy leaves, any running attack is cancelled and the enemy is
 * removed.
 */
using UnityEngine;

public class WarriorHitBoxScript : MonoBehaviour {

	public WarriorScript parentScript;



	void OnTriggerStay(Collider trigger)
	{
		if(!parentScript.isAttacking)
		{
			if(trigger.gameObject.tag == "enemyHitBox")
			{
				
				 parentScript.playAttackAnim();
			}
		}

		if(trigger.gameObject.tag == "enemyHitBox")
		{

			// The enemy's root object is used, so several hit box colliders on one enemy count as
			// a single target.
			if(!parentScript.isInTargetsArray(trigger.transform.root.gameObject, parentScript.targets))
			{
				parentScript.targets.Add(trigger.transform.root.gameObject);
			}


		}

	}




	void OnTriggerExit(Collider trigger)
	{

		if(trigger.gameObject.tag == "enemyHitBox")
		{

			if(parentScript.isAttacking)
			{
				parentScript.cancelAttackAnimation();
			}

			parentScript.removeInArray(trigger.transform.root.gameObject);



		}
	}
}
