/*
 * On enable, disables its UIButton unless it is the first act or the profile boolean stored under
 * mapItemName is true; a null or empty name leaves the button unchanged.
 */
using UnityEngine;

public class StageMapItem : MonoBehaviour {
	public bool isFirstAct;
	public string mapItemName;

	private void OnEnable()
	{
		if(!isFirstAct && mapItemName!=null && mapItemName.Length>0)
		{
			bool isUnlocked = MadLevelManager.MadLevelProfile.GetProfileBoolean(mapItemName, false);

			if(!isUnlocked)
			{
				UIButton btn=GetComponent<UIButton>();
				btn.isEnabled=false;
			}
		}
	}
}
