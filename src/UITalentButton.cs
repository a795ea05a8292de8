/*
 * Clicking stores this button's slot index as the skill tree's selected slot.
 */
using UnityEngine;

public class UITalentButton : MonoBehaviour {

	public int slot;

	public UISprite icon;
	public UILabel label;

	public void OnTalentSkillClick()
	{
		UISkillTreeManager.use.currTalentSlotSelected = slot;
	}

}
