/*
 * Click handler that passes this item's skillId to
 * UISkillTreeManager.use.UpdateEquipedHeroTalents.
 */
using UnityEngine;

public class UISkillItem : MonoBehaviour {

	public UILabel lbl_desc;
	public UISprite icon;
	public int skillId;

	public void OnClickMe()
	{
		//we equip the player
		UISkillTreeManager.use.UpdateEquipedHeroTalents(skillId);
	}
}
