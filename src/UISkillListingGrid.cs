/*
 * Lists skills as prefab items under this object each time it is enabled and destroys them on
 * disable. ReDrawGrid creates a new SkillManager and keeps skills whose active or passive kind
 * matches isTypeActive. For each kept skill, it writes a colored description into the item and
 * points the item's tween at UISkillList.go, then repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISkillListingGrid : MonoBehaviour {
	
	public GameObject list_item_prefab;
	/// <summary>
	/// Starts false, so passive skills are shown until _typeActive is called; a change takes effect
	/// on the next ReDrawGrid or enable.
	/// </summary>
	private bool isTypeActive;
	
	// Use this for initialization
	void Start () {
	}

	public void _typeActive()
	{
		isTypeActive = true;
	}

	public void _typePassive()
	{
		isTypeActive = false;
	}

	void OnEnable()
	{
		ReDrawGrid();
	}

	public void ReDrawGrid()
	{
		UIGrid grid = transform.GetComponentInChildren<UIGrid>();

		SkillManager skillManager = new SkillManager();
		List<Skill> skillList = skillManager.skill_list;
		
		for(int z=0;z<skillList.Count; z++)
		{
			Skill skill = skillList[z];
			// Types 1 and 2 count as active; 11 to 13 and any unlisted type count as passive.
			bool canAdd=false;
			switch(skill.type)
			{
				case 1: //basic attack
				case 2: //skill 1
					canAdd = true;
				break;
				case 11: //attack bonus
				case 12: //life bonus
				case 13: //magic/energy bonus
					canAdd = false;
				break;
			}

			if(canAdd.Equals(isTypeActive))
			{
				GameObject go = NGUITools.AddChild(this.gameObject,list_item_prefab);
				UIPlayTween playTween = go.GetComponent<UIPlayTween>();
				UISkillItem skillItem = go.GetComponent<UISkillItem>();

				// For a type 1 skill, the label reads the name, then Active in yellow, the
				// description in green, and Required Level in white, one per line, using NGUI
				// color tags.
				skillItem.lbl_desc.text = skill.skill_name+"\n";
				skillItem.skillId = skill.skill_id;

				// An unlisted type gets no Active or Passive line.
				switch(skill.type)
				{
					case 1: //basic attack
					case 2: //skill 1
						skillItem.lbl_desc.text += "[ffff55]Active\n";
					break;
					case 11: //attack bonus
					case 12: //life bonus
					case 13: //magic/energy bonus
						skillItem.lbl_desc.text += "[ffff55]Passive\n";
					break;
				}
				
				skillItem.lbl_desc.text += "[77cc55]"+skill.skill_description +"\n";
				skillItem.lbl_desc.text += "[ffffff]Required Level "+skill.reqLvl;
				playTween.tweenTarget = UISkillList.go;
			}

			

		}
		grid.Reposition();
	}
	
	void OnDisable()
	{
		clearGrid();
	}
	
	void clearGrid()
	{
		if(transform.childCount > 0)
		{
			// Destroys every child from last to first, including the items ReDrawGrid added.
			for(int i = transform.childCount -1; i>=0 ; --i)
			{
				GameObject item = transform.GetChild(i).gameObject;
				Destroy(item);
			}
		}
	}
}
