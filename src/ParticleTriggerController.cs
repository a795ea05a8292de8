using UnityEngine;
using System.Collections;

public class ParticleTriggerController : MonoBehaviour
{
	//References
	private ParticleBaseController parent;
	public bool isPlayer = true;


	//Will not destroy particle after collision
	public bool isPassThrough = true;

	// Use this for initialization
	void Start ()
	{
		parent = transform.parent.GetComponent<ParticleBaseController> ();
	}

	void OnTriggerEnter (Collider trigger)
	{
		//switch for player collision
		if (isPlayer) {
			//we try to merge a type for both projected ranged attack and wall attack to represent a certain type
			//thats when hitBox string comes in handy.

			if (trigger.name.Equals ("t_HitBox") || trigger.name.Equals ("hitBox")) {

				if(trigger.tag == "enemyHitBox"){

					//If trigger is for enemy, use array. Else for interactive if it has lot of things.
					ArrayList arr = new ArrayList ();
					arr.Add (new int[]{ parent.hit_rating, parent.damage, parent.crit_rating});

					//Generic Projectile ATK;
					arr.Add ("atktypeparticle");
					//true = can stun
					arr.Add (true);

					//Add reference to parent
					arr.Add (parent.parentGO);
					
					
					trigger.gameObject.transform.root.gameObject.SendMessage ("ApplyDamage", new PlayerDamageVO (trigger.gameObject, arr));
				}
			}

		} else {
			if (trigger.name.Equals ("heroHitBox")) {

				Messenger.Broadcast<EnemyDamageVO>(SevenConstants.eventPlayerTakeDmg, new EnemyDamageVO(trigger.transform.root.gameObject, 
					new int[] {parent.hit_rating, parent.damage}));



				//Check if pass through
				//if false then destroy
				if (!isPassThrough) {				
					parent.delayedDestroy ();
					
				} 
			}

			if (trigger.name.Equals ("teleport_bounds")) {
				parent.OnTeleportTriggerEvent ();
			}


		}
	}	
}
