/*
 * Keeps an optional overlay object active exactly while this dialog is enabled.
 */
using UnityEngine;

public class UIQuestDialogScript : MonoBehaviour {
	public GameObject overlayGO;

	void OnEnable()
	{
		if(overlayGO!=null)
			overlayGO.SetActive(true);
	}

	void OnDisable()
	{
		if(overlayGO!=null)
			overlayGO.SetActive(false);
	}
}
