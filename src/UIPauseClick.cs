/*
 * Toggles pause. It flips its own object's active state and its paused flag, copies the flag to
 * GameManager, and sets Time.timeScale to 0 when paused or 1 otherwise.
 */
using UnityEngine;

public class UIPauseClick : MonoBehaviour {
	/// <summary>
	/// Each instance keeps its own flag, starting false, so the first call pauses.
	/// </summary>
	private bool isPaused;

	public void OnPauseClick()
	{

		this.gameObject.SetActive(!this.gameObject.activeSelf);
		isPaused = !isPaused;
		GameManager.instance.isGamePaused = isPaused;

		if(isPaused)
		{
			// A scale of 0 stops scaled time: Update still runs, but time-scaled movement and
			// WaitForSeconds halt.
			Time.timeScale = 0.0f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
	}
}
