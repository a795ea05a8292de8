using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the scene transition, then calls back (usually to load the next scene).
/// </summary>
public class TransitionManager : MonoBehaviour
{
	public static TransitionManager Instance;

	public GameObject transitionOverlay;
	public float transitionDuration = 0.5f;

	void Awake()
	{
		Instance = this;
	}

	public void PlaySceneTransitionWithCallback(System.Action callback)
	{
		StartCoroutine(playTransition(callback));
	}

	IEnumerator playTransition(System.Action callback)
	{
		if (transitionOverlay != null)
		{
			transitionOverlay.SetActive(true);
		}

		yield return new WaitForSeconds(transitionDuration);

		callback();
	}
}
