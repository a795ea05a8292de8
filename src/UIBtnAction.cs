/*
 * While its button is held, calls a WarriorScript action every frame, chosen by actionID; 0 and 1
 * map to two skills and other values do nothing.
 */
using UnityEngine;

public class UIBtnAction : MonoBehaviour {
	
	public UISprite iconSprite;
	public UI2DSprite cooldownSprite;
	public int actionID;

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
			// The player's WarriorScript is looked up on the first held frame, then cached.
			if(ws==null)
				ws = PlayerManager.use.mPlayer.GetComponent<WarriorScript>();
			switch(actionID)
			{
				case 0: //basic attack
					ws.OnPlayerActionSkill1();
				break;
				case 1: //skill 1
					ws.OnPlayerActionSkill2();
				break;
				default:
				break;
			}
		}
	}
}
