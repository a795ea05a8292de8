/*
 * Shows or hides its own GameObject, calling SetActive only when the active state actually
 * changes.
 */
using UnityEngine;

public class SVToggle : MonoBehaviour
{

	public void Show(){
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
	}

	public void Hide(){
		if (gameObject.activeSelf) {
			gameObject.SetActive (false);
		}
	}
	
}
