/*
 * Passes collisions with objects tagged Player to the linked tower's ApplyDamage, which decides
 * whether the hit counts.
 */
using UnityEngine;

public class TrapperDamageScript : MonoBehaviour {
	public TrapperTowerScript trapperScript;

	void OnCollisionEnter(Collision collision) 
	{
        if (collision.gameObject.tag.Equals("Player"))
        {
          trapperScript.ApplyDamage();
        }
        
    }
}
