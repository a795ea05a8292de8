/*
 * Each call switches its own GameObject between active and inactive.
 */
using UnityEngine;

public class UICommonShowHideScript : MonoBehaviour {

	public void ShowHide()
	{
		this.gameObject.SetActive(!this.gameObject.activeSelf);
	}
}
