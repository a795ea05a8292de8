/*
 * Fills a popup list with Unity's quality level names, selects the current level, and applies a
 * new level when the player changes the selection. canSetQualityValue is set only after Start
 * assigns the first value, so OnValueChange ignores any call made before that.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIQualitySettingsManager : MonoBehaviour {

    public UIPopupList qualitySettingsPopupList =null;

    private int qualitySettingsCurrentLevel;
    private bool canSetQualityValue;

	// Use this for initialization
	void Start () 
    {
        qualitySettingsPopupList.items = new List<string>();
        qualitySettingsCurrentLevel = QualitySettings.GetQualityLevel();

        if (SevenDebug.DEBUG)
            Debug.Log("Current Level: " + qualitySettingsCurrentLevel);
        
        for (int i = 0; i < QualitySettings.names.Length; i++)
        {
            qualitySettingsPopupList.items.Add(QualitySettings.names[i]);
        }

        // Popup items follow the order of QualitySettings.names, so the current level index
        // selects that level's name.
        qualitySettingsPopupList.value = qualitySettingsPopupList.items[qualitySettingsCurrentLevel];
        canSetQualityValue = true;
	}

    public void OnValueChange()
    {
        if (canSetQualityValue)
        {
            // Picking the level already in use does nothing.
            if (qualitySettingsPopupList.value != qualitySettingsPopupList.items[qualitySettingsCurrentLevel])
            {
                qualitySettingsCurrentLevel = getCurrentQualitySettingIndex(qualitySettingsPopupList.value);
                // Passing false skips expensive changes, such as anti-aliasing, when switching
                // levels.
                QualitySettings.SetQualityLevel(qualitySettingsCurrentLevel,false);
            }
        }
    }

    private int getCurrentQualitySettingIndex(string val)
    {
        for (int i = 0; i < QualitySettings.names.Length; i++)
        {
            if(val.Equals(QualitySettings.names[i]))
                return i;
        }
        // A name not in the list falls back to level 0.
        return 0;
    }

}
