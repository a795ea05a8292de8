using UnityEngine;
using System.Collections;

public class NavSplashController : MonoBehaviour
{

	//More of a just controller for the main menu since we will find the components
	//needed for the main menu scene	

	public GameObject UIImageSplash;

	public float FSplashDelayLoad;
	public string SNextLevelToLoad;

	TweenAlpha UIAnimSplashTween;

	void Start ()
	{
		UIAnimSplashTween = UIImageSplash.GetComponent<TweenAlpha> ();

		StartCoroutine (loadMainAfterSplash ());

	}

	IEnumerator loadMainAfterSplash ()
	{

		yield return new WaitForSeconds (1.0F);

		if (!UIImageSplash.activeSelf) {
			UIImageSplash.SetActive (true);
		}

		yield return new WaitForSeconds (FSplashDelayLoad);

		UIAnimSplashTween.PlayReverse ();


		//wait for another 3 seconds for tween animation to fade out
		yield return new WaitForSeconds (3.0F);

		Application.LoadLevel (SNextLevelToLoad);
	}
	
}
