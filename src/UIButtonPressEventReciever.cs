/*
 * While its button is held, calls the player's jump-press handler once per frame, caching the
 * WarriorScript on first use.
 */
using UnityEngine;

public class UIButtonPressEventReciever : MonoBehaviour {

	private WarriorScript ws;
	private bool isDown;
	
	void OnPress (bool isDown)
	{
		this.isDown = isDown;
	}
	
	void Update () 
	{
		if(isDown)
		{

			if(ws==null)
				ws = PlayerManager.use.mPlayer.GetComponent<WarriorScript>();
			ws.OnPlayerJumpPress();
		}
	}
}
