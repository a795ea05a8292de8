/*
 * While a Player-tagged collider stays inside this trigger, marks its root WarriorScript as
 * standing in a portal that leads to area_id; leaving the trigger clears the flag.
 */
using UnityEngine;

public class WarpPointManager : MonoBehaviour {

	public int area_id;

	private WarriorScript ws;

	void OnTriggerStay(Collider trigger)
	{
		if(trigger.gameObject.tag == "Player")
		{

			ws = trigger.transform.root.gameObject.GetComponent<WarriorScript>();

			ws.targetAreaID = area_id;
			ws.isInPortal = true;

		}
	}

	void OnTriggerExit(Collider trigger)
	{
		if((trigger.gameObject.tag == "Player") && ws.isInPortal)
		{
			ws.isInPortal = false;

		}
	}
}
