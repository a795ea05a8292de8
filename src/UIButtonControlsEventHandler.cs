/*
 * Sends its button's current press state to the player's left or right direction control every
 * frame, so a release is sent as false too.
 */
using UnityEngine;

public class UIButtonControlsEventHandler : MonoBehaviour {

	public bool isLeftControl = true;
	
	private WarriorScript ws;
	private bool isDown;

	void OnPress (bool isDown)
	{
		this.isDown = isDown;
	}
	
	void Update () 
	{
		// Looked up on the first Update and cached, so the player must already exist by then.
		if(ws==null)
			ws = PlayerManager.use.mPlayer.GetComponent<WarriorScript>();
		if(isLeftControl)
		{
			ws.OnPlayerControlDirL(isDown);
		}
		else
		{
			ws.OnPlayerControlDirR(isDown);
		}
	}
}
