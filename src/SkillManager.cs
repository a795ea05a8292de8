/*
 * Defines a plain skill record and a holder that builds a fixed in-memory list of eleven skills.
 * Each entry is filled positionally through the fourteen-argument constructor, so its arguments
 * must follow that parameter order exactly. SkillManager only stores the list and has no methods
 * of its own.
 */
using System.Collections.Generic;

public class Skill {
	public int skill_id;
	public int type;
	public string skill_name;
	public string skill_sprite;
	public string skill_description;
	public int reqLvl;
	public bool isEquiped;

	// New data
	public float procChance;
	public bool isProcActive;
	public bool hasCD;
	public float skillCastTime;
	public float skillAnimDuration;
	public float skillCD;
	public int skillDMG;

	/// <summary>
	/// Leaves every field at its default: zero, false, or null for the strings.
	/// </summary>
	public Skill() {
	}

	/// <summary>
	/// Copies each argument into the field of the same name without any checks. For example, Bash
	/// passes 2 as skillCD and 40 as skillDMG.
	/// </summary>
	public Skill(int skill_id, int type, string skill_name, string skill_sprite, string skill_description, int reqLvl, bool isEquiped, float procChance, bool isProcActive, bool hasCD, float skillCastTime, float skillAnimDuration, float skillCD, int skillDMG) {
		this.skill_id = skill_id;
		this.type = type;
		this.skill_name = skill_name;
		this.skill_sprite = skill_sprite;
		this.skill_description = skill_description;
		this.reqLvl = reqLvl;
		this.isEquiped = isEquiped;
		this.procChance = procChance;
		this.isProcActive = isProcActive;
		this.hasCD = hasCD;
		this.skillCastTime = skillCastTime;
		this.skillAnimDuration = skillAnimDuration;
		this.skillCD = skillCD;
		this.skillDMG = skillDMG;
	}
}

public class SkillManager {
	/// <summary>
	/// The ids are not contiguous (1 to 7, 100 to 101, 500 to 501), so a list index differs from
	/// skill_id; index 7 holds id 100. The capacity of 5 is only a starting size, and the list
	/// grows to hold all eleven entries.
	/// </summary>
	public List<Skill> skill_list = new List<Skill>(5){
		new Skill(1, 1, "Bash", "sword", "Bashes the enemy into oblivion", 1, false, 0f, false, true,  .3f, 0.3f, 2, 40),
		new Skill(2, 1, "Shockwave", "sword", "Sends an obliterating orb of light towards your enemies", 1, false, 0f, false, true, .3f, .3f, 3, 20),
		new Skill(3,11, "Ogre Strength", "chest","Increases the characters strength by 10%",1,false, 1f, true, false, 0f,0f,0f,0),
		new Skill(4,12, "Improved Critical Strike", "boots","On critical, triggers the ability Overpower -- Overpower your next strike with 200% increased damage",1,false,1f,false,true,0f,0f,4f,0),	
		new Skill(5,13, "Bladed Barrier", "boots","10% chance to return damage, damage return is 50% of damage taken",1,false,.1f,false,false,0f,0f,0f,0),
		new Skill(6,11, "Insane Rage", "chest","Increases the characters strength by 50%",1,false, 1f, true, false, 0f,0f,0f,0),
		new Skill(7,11, "Imba Critical", "chest","Increases the characters critical by 30%",1,false, 1f, true, false, 0f,0f,0f,0),

		new Skill(100, 1, "Lesser Bash", "sword", "Bashes the enemy into oblivion", 1, false, .2f, false, true,  .3f, 0.3f, 5, 40),
		new Skill(101, 1, "Lesser Fireball", "sword", "A basic fireball", 1, false, .2f, false, true,  .3f, 0.3f, 8, 40),

		new Skill(500, 1, "Skleton King skill 1", "sword", "A basic fireball", 1, false, 0.2f, false, true,  .3f, 0.3f, 15, 80),
		new Skill(501, 1, "Skleton King skill 2", "sword", "A basic fireball", 1, false, .2f, false, true,  .3f, 0.3f, 10, 80),

	};
}
