/*
 * Shows the hero's equipped skills in five talent slots and lets the player equip or unequip
 * skills. OnEnable rebuilds the skill list from a new SkillManager and draws each equipped slot
 * from PlayerManager.use.heroscript.mHeroSkills. A UITalentButton click stores the chosen slot in
 * currTalentSlotSelected, and UpdateEquipedHeroTalents then changes that slot in the hero's array
 * and redraws it.
 */
using UnityEngine;
using System.Collections.Generic;


public class UISkillTreeManager : MonoBehaviour {

 
	public UITalentButton slotAction1;
	public UITalentButton slotAction2;
	public UITalentButton slotPassive1;
	public UITalentButton slotPassive2;
	public UITalentButton slotPassive3;

	private List<Skill> skill_list;

	/// <summary>
	/// Static handle set in Awake, which UITalentButton uses; if more than one instance exists, the
	/// last one to wake wins.
	/// </summary>
	public static UISkillTreeManager use;

	/// <summary>
	/// -1 means no slot has been chosen yet, and UpdateEquipedHeroTalents ignores requests until a
	/// slot is picked.
	/// </summary>
	public int currTalentSlotSelected = -1;

	// Use this for initialization
	void Awake () {
		use = this;

	}

	


	/// <summary>
	/// There are three cases. If the skill is not equipped anywhere, it is written into the chosen
	/// slot, replacing whatever was there. If it is already in that same slot, the slot is cleared
	/// to -1 and shows a placeholder. If it sits in another slot, nothing happens: for example,
	/// with mHeroSkills {3,-1,...}, choosing skill 3 for slot 1 leaves both slots unchanged.
	/// </summary>
	public void UpdateEquipedHeroTalents(int skillId)
	{
		Skill skill = getSkillById(skillId);
		if(skill != null && currTalentSlotSelected != -1)
		{
			bool isEquiped = isCurrentlyEquiped(skillId);
			if(isEquiped)
			{
				if(isEquipedSameSlot(skillId, currTalentSlotSelected))
				{

					PlayerManager.use.heroscript.mHeroSkills[currTalentSlotSelected] = -1;

					// This placeholder Skill exists only for display and is not added to
					// skill_list.
					skill = new Skill();
					skill.skill_name = "Choose Skill";
					skill.skill_sprite = "sword";
					PopulateTalentData(currTalentSlotSelected, skill);
				}
			}
			else
			{
				PlayerManager.use.heroscript.mHeroSkills[currTalentSlotSelected] = skillId;
				PopulateTalentData(currTalentSlotSelected, skill);
			}




		}
	}

	public void OnCloseTalentManager()
	{

	}


	/// <summary>
	/// The skill list is rebuilt each time the panel is enabled, before the slots are drawn from
	/// it.
	/// </summary>
	void OnEnable()
	{
		SkillManager skillManager = new SkillManager();
		skill_list = skillManager.skill_list;

		InitSkillTreeManager();
	}

	void InitSkillTreeManager()
	{
		int[] mHeroSkills = PlayerManager.use.heroscript.mHeroSkills;

		// Slots holding -1, or an id not found in skill_list, are not redrawn, so they keep
		// whatever their button currently shows.
		for(int i = 0; i < mHeroSkills.Length; i++)
		{
			if(mHeroSkills[i] != -1)
			{
				Skill skill = getSkillById(mHeroSkills[i]);
				if(skill != null)
				{
					PopulateTalentData(i, skill);
				}
			}
		}
		

	}

	void PopulateTalentData(int id, Skill skill)
	{
		UITalentButton talentButton = null;

		// Slot indices 0 to 4 map to the two action slots and then the three passive slots; any
		// other index matches no button and draws nothing.
		switch(id)
		{
		case 0:
			talentButton = slotAction1;
			break;

		case 1:
			talentButton = slotAction2;
			break;

		case 2:
			talentButton = slotPassive1;
			break;

		case 3:
			talentButton = slotPassive2;
			break;

		case 4:
			talentButton = slotPassive3;
			break;

		}

		if(talentButton != null)
		{
			talentButton.icon.spriteName = skill.skill_sprite;
			talentButton.label.text = skill.skill_name;
		}



	}

	/// <summary>
	/// Linear search that returns the first skill with a matching id, or null if none matches.
	/// </summary>
	Skill getSkillById(int id)
	{
		for(int i = 0; i < skill_list.Count; i++)
		{
			Skill skill = skill_list[i];
			if(id == skill.skill_id)
			{
				return skill;
			}
		}

		return null;
	}

	bool isCurrentlyEquiped(int skill_id)
	{
		int[] mHeroSkills = PlayerManager.use.heroscript.mHeroSkills;
		for(int i = 0; i < mHeroSkills.Length; i++)
		{
			if(mHeroSkills[i] == skill_id)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True only when mHeroSkills[slot_id] holds skill_id; a slot_id outside the array gives false.
	/// </summary>
	bool isEquipedSameSlot(int skill_id, int slot_id)
	{
		int[] mHeroSkills = PlayerManager.use.heroscript.mHeroSkills;
		for(int i = 0; i < mHeroSkills.Length; i++)
		{
			if((mHeroSkills[i] == skill_id) && (i == slot_id) )
			{
				return true;
			}
		}

		return false;
	}
}
