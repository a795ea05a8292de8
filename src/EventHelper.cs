/*
 * When trackNewGame is set, unlocks one achievement through the assigned socialManager two seconds
 * after Start; nothing happens if no socialManager is assigned.
 */
using UnityEngine;

public class EventHelper : MonoBehaviour {

	public SocialManager socialManager;
	public bool trackNewGame;

	// Use this for initialization
	void Start ()
	{
		// Invoke finds the method by its name, so renaming onTrackNewGame means changing this
		// string too.
		if(trackNewGame)
			Invoke("onTrackNewGame",2f);

	}
	
	void onTrackNewGame()
	{
		if(socialManager)
		{
			socialManager.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
		}
	}
}
