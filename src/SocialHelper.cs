/*
 * Forwards PostToFB to a SocialManager. It finds one in the scene on first use and caches it, and
 * does nothing if none exists.
 */
using UnityEngine;

public class SocialHelper : MonoBehaviour {
	private SocialManager socialManager;

	// Use this for initialization
	void Start () 
	{

	}

	public void PostToFB()
	{
		if(socialManager==null)
		{
			socialManager = FindObjectOfType<SocialManager>();
		}
		if(socialManager)
		{
			socialManager.PostToFB();
		}
	}

}
