/*
 * Loads the main menu or the level select scene by name through MadLevel. When a TransitionManager
 * instance exists, the load is passed as the callback of its scene transition, so it runs after
 * the transition plays; otherwise the scene loads at once.
 */
using UnityEngine;
using MadLevelManager;

public class NavigationManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("Parent: " + gameObject.name);
	
	}

	public void ReturnToMain ()
	{

		if (TransitionManager.Instance) {
			TransitionManager.Instance.PlaySceneTransitionWithCallback (delegate {
				MadLevel.LoadLevelByName ("Main Menu");
			});
		} else {
			MadLevel.LoadLevelByName ("Main Menu");		
		}
	}

	public void returnToLevelSelect ()
	{

		if (TransitionManager.Instance) {
			TransitionManager.Instance.PlaySceneTransitionWithCallback (delegate {
				MadLevel.LoadLevelByName ("Level Select");
			});
		} else {
			MadLevel.LoadLevelByName ("Level Select");	
		}
	}

}
