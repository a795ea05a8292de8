/*
 * One entry in a stage list. Start fills its labels, OnEnable shows the lock overlay or colors
 * three star sprites from per-level profile flags, and LoadSelectedLevel spends energy and loads
 * the stage. mapListItemName is both the stage number shown and the level name passed to the level
 * loader.
 */
using UnityEngine;

public class StageSelectItem : MonoBehaviour {

	public string mapListItemName, listItemTitle;
	public int listItemEnergyReq;
	public GameObject disabledOverlay;
	public UILabel lblStageNo,lblStageTitle,lblEnergyReq;
	public UISprite spriteStar1, spriteStar2, spriteStar3;
	public Color normalColor = Color.white;
	/// <summary>
	/// Gray, partly transparent tint for stars not yet earned.
	/// </summary>
	public Color disabledColor=new Color32(105,105,105,150);

	private void OnEnable()
	{
		// A null or empty name skips both the lock check and the star coloring.
		if(mapListItemName!=null && mapListItemName.Length>0)
		{
			bool isLocked = MadLevelManager.MadLevelProfile.IsLocked(mapListItemName);
			if(isLocked)
			{
				disabledOverlay.SetActive(true);
			}
			else
			{
				// Each star is a level boolean named star_1 to star_3 that defaults to false, so a
				// level with no saved data shows three gray stars.
				bool isStar1Unlocked=MadLevelManager.MadLevelProfile.GetLevelBoolean(mapListItemName,"star_1",false);
				bool isStar2Unlocked=MadLevelManager.MadLevelProfile.GetLevelBoolean(mapListItemName,"star_2",false);
				bool isStar3Unlocked=MadLevelManager.MadLevelProfile.GetLevelBoolean(mapListItemName,"star_3",false);

				spriteStar1.color  = isStar1Unlocked?normalColor:disabledColor;
				spriteStar2.color  = isStar2Unlocked?normalColor:disabledColor;
				spriteStar3.color  = isStar3Unlocked?normalColor:disabledColor;

			}
		}
	}

	void Start () 
	{
		lblStageNo.text = mapListItemName;
		lblStageTitle.text = listItemTitle;
		lblEnergyReq.text =listItemEnergyReq.ToString();
	}

	public void LoadSelectedLevel()
	{
		if(SceneManager.instance.HasEnergyToSpend(listItemEnergyReq))
		{
			// Energy is deducted before the transition starts, so it is already spent while the
			// scene change is pending.
			SceneManager.instance.DeductEnergyAndSave(listItemEnergyReq);

			if(TransitionManager.Instance)
			{
				// Both branches save the energy requirement to PlayerPrefs right before loading,
				// so the loaded level can read it; with a transition manager, this waits for the
				// transition callback.
				TransitionManager.Instance.PlaySceneTransitionWithCallback(()=>{
					PlayerPrefs.SetInt(SevenConstants.LEVEL_ENERGY_REQ,listItemEnergyReq);
					MadLevelManager.MadLevel.LoadLevelByName(mapListItemName);
				});
			}
			else
			{
				PlayerPrefs.SetInt(SevenConstants.LEVEL_ENERGY_REQ,listItemEnergyReq);
				MadLevelManager.MadLevel.LoadLevelByName(mapListItemName);
			}

		}
		else
		{
			// Without enough energy, nothing is deducted or loaded.
			SceneManager.instance.ShowInAppReloadEnergyFromLevelSelect();
		}
	}

}
