using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The hero: moves, jumps, attacks the targets its hit box reports, casts its two active skills
/// and takes the damage enemies broadcast for it.
/// </summary>
public class WarriorScript : MonoBehaviour
{
	public float moveSpeed = 5f;
	public float jumpForce = 300f;
	// Seconds from the start of a basic attack to the hit.
	public float attackTime = 0.5f;

	public List<GameObject> targets = new List<GameObject>();
	public bool isAttacking;
	public bool isGrounded = true;

	// Set by WarpPointManager while the hero stands in a portal.
	public int targetAreaID;
	public bool isInPortal;

	// Skill ids per slot: 0 and 1 active, 2 to 4 passive; -1 is an empty slot.
	public int[] mHeroSkills = {-1, -1, -1, -1, -1};

	public Animator animator;

	SevenPlayer player;
	List<Skill> skillList;
	// Time.time from which each active slot can be cast again.
	float[] skillReadyTime = new float[2];

	// Read through to SevenPlayer, so stats loaded after Awake are seen.
	public SevenPlayerStats stats
	{
		get { return player.playerStats; }
	}

	void Awake()
	{
		player = GetComponent<SevenPlayer>();
		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}
		skillList = new SkillManager().skill_list;
	}

	void OnEnable()
	{
		Messenger.AddListener<EnemyDamageVO>(SevenConstants.eventPlayerTakeDmg, new Callback<EnemyDamageVO>(onTakeDamage));
	}

	void OnDisable()
	{
		Messenger.RemoveListener<EnemyDamageVO>(SevenConstants.eventPlayerTakeDmg, new Callback<EnemyDamageVO>(onTakeDamage));
	}

	#region Controls
	public void OnPlayerControlDirL(bool isDown)
	{
		if (isDown)
		{
			transform.position += Vector3.left * moveSpeed * Time.deltaTime;
			PlayerManager.use.playerFaceDirection = -1;
		}
	}

	public void OnPlayerControlDirR(bool isDown)
	{
		if (isDown)
		{
			transform.position += Vector3.right * moveSpeed * Time.deltaTime;
			PlayerManager.use.playerFaceDirection = 1;
		}
	}

	// Called every frame while held: one push per landing.
	public void OnPlayerJumpPress()
	{
		if (isGrounded)
		{
			isGrounded = false;
			GetComponent<Rigidbody>().AddForce(Vector3.up * jumpForce);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		isGrounded = true;
	}

	public void OnPlayerActionSkill1()
	{
		castSkill(0);
	}

	public void OnPlayerActionSkill2()
	{
		castSkill(1);
	}
	#endregion

	#region Attack
	void castSkill(int slot)
	{
		Skill skill = getSkillById(mHeroSkills[slot]);
		if (skill == null || Time.time < skillReadyTime[slot])
		{
			return;
		}

		skillReadyTime[slot] = Time.time + skill.skillCD;
		damageTargets(skill.skillDMG, "atktypeskill", true);
	}

	Skill getSkillById(int id)
	{
		foreach (Skill skill in skillList)
		{
			if (skill.skill_id == id)
			{
				return skill;
			}
		}
		return null;
	}

	// Sends "ApplyDamage" to each live target, with data laid out as ParticleTriggerController lays it.
	void damageTargets(int damage, string attackType, bool canStun)
	{
		foreach (GameObject target in targets.ToArray())
		{
			if (target)
			{
				ArrayList arr = new ArrayList();
				arr.Add(new int[]{ stats.hit, damage, stats.critical });
				arr.Add(attackType);
				arr.Add(canStun);
				arr.Add(gameObject);
				target.SendMessage("ApplyDamage", new PlayerDamageVO(target, arr));
			}
		}
	}

	public void playAttackAnim()
	{
		isAttacking = true;
		StartCoroutine("attackSequence");
	}

	IEnumerator attackSequence()
	{
		animator.SetBool("isAttacking", true);
		yield return new WaitForSeconds(attackTime);
		damageTargets(stats.damage, "atktypemelee", false);
		animator.SetBool("isAttacking", false);
		isAttacking = false;
	}

	public void cancelAttackAnimation()
	{
		StopCoroutine("attackSequence");
		animator.SetBool("isAttacking", false);
		isAttacking = false;
	}

	public bool isInTargetsArray(GameObject go, List<GameObject> list)
	{
		return list.Contains(go);
	}

	public void removeInArray(GameObject go)
	{
		targets.Remove(go);
	}
	#endregion

	// Damage meant for this hero lands with the hit rating's chance out of 100.
	void onTakeDamage(EnemyDamageVO vo)
	{
		if (vo.target == gameObject && Random.Range(0, 100) < vo.data[0])
		{
			stats.hp -= vo.data[1];
		}
	}

	// Called by QuestProgressManager when a quest is claimed.
	public void getQuestReward(List<QuestRewardVO> rewards)
	{
		foreach (QuestRewardVO reward in rewards)
		{
			if (reward.item_type == 9997)
			{
				Equipment item = ItemManager.instance.getEquipmentByItemId(reward.item_id);
				if (item != null)
				{
					player.playerItems.Add(item);
				}
			}
			else if (reward.item_type == 9998 || reward.item_type == 9999)
			{
				stats.exp += reward.qty;
			}
		}
	}
}
