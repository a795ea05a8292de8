/*
 * Stores the latest press state of its object in isDown, which Update checks each frame.
 */
using UnityEngine;

public class UICommonButtonHandler : MonoBehaviour {

	private bool isDown;
	
	void OnPress (bool isDown)
	{
		this.isDown = isDown;
	}
	

	void Update () 
	{
		if(isDown)
		{

		}
	}
}
