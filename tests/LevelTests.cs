/*
 * xUnit tests that build small scenes through the engine host and check level components after
 * activation and simulated time. Level saves a profile unless told not to, gives the hero prefab a
 * tagged hit-box child, spawns the hero through PlayerSpawnData and returns its WarriorScript.
 * Boss, Hit, Kids and Take supply an enemy, the collider to aim messages at, ordered children and
 * quest-log broadcasts. Each test wires fields or child widgets, activates the root, drives input
 * by direct calls or SendMessage, and asserts labels, colours, hit points, positions or saved
 * data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
	/// <summary>
	/// Counts Awake calls over all instances; on the projectile prefab it tells the tower test how
	/// many shots were made.
	/// </summary>
	class Shot : MonoBehaviour
	{
		internal static int n;

		void Awake()
		{
			n++;
		}
	}

	/// <summary>
	/// The hero prefab from the last Level call, which the quest test instantiates again for a
	/// second hero.
	/// </summary>
	GameObject prefab;

	// A level with PlayerManager, GameManager, ItemManager and the hero spawned from the save.
	WarriorScript Level(bool tutorial = false, bool save = true)
	{
		// The child heroHitBox holds the hero's only collider, tagged Player, so Hit(h) returns it
		// and enemy triggers reach the hero through it.
		prefab = EngineHost.Prefab("hero");
		new GameObject("heroHitBox").transform.parent = prefab.transform;
		prefab.transform.GetChild(0).gameObject.AddComponent<Collider>().tag = "Player";
		prefab.AddComponent<WarriorScript>();
		prefab.AddComponent<SevenPlayer>();
		prefab.AddComponent<QuestProgressManager>();
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Animator>();
		GameObject lv = Make("level");
		PlayerManager pm = lv.AddComponent<PlayerManager>();
		lv.AddComponent<GameManager>();
		lv.AddComponent<ItemManager>();
		// Marked dirty first because SavePlayerData writes nothing otherwise (see the save test in
		// MetaTests); playerData is then cleared, so the energy 7 checked later can only come from
		// loading the save.
		if (save)
		{
			pm.playerData = new PlayerModel { energy = 7 };
			pm.isPlayerDataDirty = true;
			pm.SavePlayerData();
			pm.playerData = null;
		}
		// Activating the level starts the spawner; after 0.2 s the hero is read from
		// pm.heroscript, which NoSaveNoHero expects to be null when no profile was saved.
		PlayerSpawnData s = Add<PlayerSpawnData>("spawn", lv.transform);
		s.prefab = new[] { prefab };
		s.isTutorial = tutorial;
		lv.SetActive(true);
		Run(0.2f);
		return pm.heroscript;
	}

	static EnemyBossAI Boss()
	{
		GameObject go = Make("boss");
		EnemyBossAI b = go.AddComponent<EnemyBossAI>();
		// The boss's only collider, tagged enemyHitBox; Hit(boss) returns it for trigger and
		// collision messages.
		Add<Collider>("hitBox", go.transform).tag = "enemyHitBox";
		go.SetActive(true);
		return b;
	}

	static Collider Hit(Component c)
	{
		return c.GetComponentInChildren<Collider>();
	}

	static Transform[] Kids(Transform t)
	{
		return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
	}

	static void Take(params int[] ids)
	{
		foreach (int i in ids)
			Messenger.Broadcast(SevenConstants.eventQuestAddToQuestLog, new QuestContainer().quest_list[i]);
	}

	[Fact]
	public void HeroIsSpawnedFromTheSave()
	{
		// With tutorial on, the hero must also carry PlayerMovementTutorialControl, and the
		// spawner must be gone after spawning.
		WarriorScript h = Level(true);
		PlayerManager u = PlayerManager.use;
		Assert.Equal(7, u.playerData.energy);
		Assert.Equal("hero(Clone)", u.mPlayer.name);
		Assert.Same(h.gameObject, u.mPlayer);
		Assert.Same(h.GetComponent<SevenPlayer>(), u.mSevenPlayer);
		Assert.NotNull(h.GetComponent<PlayerMovementTutorialControl>());
		Assert.Null(Object.FindObjectOfType<PlayerSpawnData>());
	}

	[Fact]
	public void NoSaveNoHero()
	{
		Assert.Null(Level(save: false));
		Assert.Null(PlayerManager.use.mPlayer);
	}

	[Fact]
	public void QuestIsSavedEncryptedLoadedAndClaimed()
	{
		Level();
		Take(1);
		// Only checks that the field name quest_id does not appear, so quest progress is not saved
		// as plain text.
		Assert.DoesNotContain("quest_id", File.ReadAllText(Path.Combine(Application.persistentDataPath, "_qpp11alskdjfSA39_2.dat")));
		Object.Destroy(PlayerManager.use.mPlayer);
		WarriorScript h = ((GameObject)Object.Instantiate(prefab)).GetComponent<WarriorScript>();
		Run(0.1f);
		QuestProgressManager m = h.GetComponent<QuestProgressManager>();
		// Taking quest 1 again on the reloaded hero must not duplicate it: Single() fails unless
		// there is exactly one progress record and one to-do quest.
		Take(1);
		QuestProgressVO p = m.qpc.questProgress.Single();
		Assert.Equal(2, p.quest_id);
		Assert.Equal("Bone Collector", m.questTodoList.Single().name);

		List<QuestVO> q = new QuestContainer().quest_list;
		// q[0] was never taken here, so the expected 150 exp and one Leather Armor are Bone
		// Collector's rewards alone, as its reward text in the next test states.
		Messenger.Broadcast(SevenConstants.eventQuestComplete, q[1]);
		Messenger.Broadcast(SevenConstants.eventQuestComplete, q[0]);
		Assert.True(p.isClaimedReward);
		Assert.Equal(150, h.stats.exp);
		Assert.Equal("Leather Armor", h.GetComponent<SevenPlayer>().playerItems.Single().name);
	}

	[Fact]
	public void QuestLogListsTakenQuestsAndShowsDetails()
	{
		Level();
		Take(0, 1, 2);
		Messenger.Broadcast(SevenConstants.eventQuestComplete, new QuestContainer().quest_list[0]);
		GameObject go = Make("log");
		QuestLogManager log = go.AddComponent<QuestLogManager>();
		log.groupQuestDetails = Make("details", go.transform);
		log.groupQuestListing = Make("listing", go.transform);
		log.lblTitle = Add<UILabel>("t", go.transform);
		log.lblDescription = Add<UILabel>("d", go.transform);
		log.lblQuestRequirements = Add<UILabel>("r", go.transform);
		log.lblQuestRewards = Add<UILabel>("w", go.transform);
		log.gridRoot = Make("grid", go.transform).transform;
		log.gridRoot.gameObject.SetActive(true);
		for (int i = 0; i < 4; i++)
		{
			Transform it = Add<UIQuestListItem>("item", log.gridRoot).transform;
			Add<UILabel>("labelQuestTitle", it);
			Add<UISprite>("spriteQuestIcon", it);
			Make("labelCompleted", it);
		}
		UIQuestDialogScript dlg = Add<UIQuestDialogScript>("dialog", go.transform);
		dlg.overlayGO = Make("overlay");
		go.SetActive(true);
		// Quest 0 is completed, so only quests 1 and 2 are listed, in slots 1 and 2; the first and
		// last slots are inactive and read as "-".
		Assert.Equal("-,Bone Collector,The Skeleton King,-", string.Join(",", Kids(log.gridRoot).Select(t => t.gameObject.activeSelf ? t.Find("labelQuestTitle").GetComponent<UILabel>().text : "-")));
		Assert.True(dlg.overlayGO.activeSelf);

		// Clicking the Bone Collector slot swaps the listing group for the details group and fills
		// the four labels, requirements starting at 0/5.
		log.gridRoot.GetChild(1).GetComponent<UIQuestListItem>().onItemClick();
		Assert.True(log.groupQuestDetails.activeSelf && !log.groupQuestListing.activeSelf);
		Assert.Equal(new[] { "Bone Collector", "Bring back five bones from the skeletons of the desert.", "Bones collected: 0/5", "Reward(s): 1 Leather Armor 150 EXP " },
			new[] { log.lblTitle.text, log.lblDescription.text, log.lblQuestRequirements.text, log.lblQuestRewards.text });
		dlg.gameObject.SetActive(false);
		Assert.False(dlg.overlayGO.activeSelf);
	}

	[Fact]
	public void SkillTreeEquipsAndUnequipsTheChosenSlot()
	{
		WarriorScript h = Level();
		h.mHeroSkills[2] = 3;
		GameObject go = Make("tree");
		UISkillTreeManager m = go.AddComponent<UISkillTreeManager>();
		UITalentButton[] b = new UITalentButton[5];
		for (int i = 0; i < 5; i++)
		{
			b[i] = Add<UITalentButton>("slot", go.transform);
			b[i].slot = i;
			b[i].icon = b[i].gameObject.AddComponent<UISprite>();
			b[i].label = b[i].gameObject.AddComponent<UILabel>();
		}
		m.slotAction1 = b[0];
		m.slotAction2 = b[1];
		m.slotPassive1 = b[2];
		m.slotPassive2 = b[3];
		m.slotPassive3 = b[4];
		UISkillItem bash = Add<UISkillItem>("bash", go.transform);
		bash.skillId = 1;
		go.SetActive(true);
		Assert.Equal("Ogre Strength", b[2].label.text);

		// A slot click then a skill click equips: Bash (skillId 1) goes into mHeroSkills[0], shown
		// with its name and the "sword" sprite.
		b[0].OnTalentSkillClick();
		bash.OnClickMe();
		Assert.Equal(1, h.mHeroSkills[0]);
		Assert.Equal("Bash", b[0].label.text);
		Assert.Equal("sword", b[0].icon.spriteName);
		// Bash already sits in slot 0, so choosing it for slot 1 leaves that slot at -1,
		// unassigned.
		b[1].OnTalentSkillClick();
		bash.OnClickMe();
		Assert.Equal(-1, h.mHeroSkills[1]);
		// Choosing Bash again for the slot holding it unequips it: back to -1 and "Choose Skill".
		b[0].OnTalentSkillClick();
		bash.OnClickMe();
		Assert.Equal(-1, h.mHeroSkills[0]);
		Assert.Equal("Choose Skill", b[0].label.text);
	}

	[Fact]
	public void SkillListingListsActiveOrPassiveSkills()
	{
		GameObject pf = EngineHost.Prefab("item");
		new GameObject("desc").transform.parent = pf.transform;
		pf.AddComponent<UIPlayTween>();
		pf.AddComponent<UISkillItem>().lbl_desc = pf.transform.GetChild(0).gameObject.AddComponent<UILabel>();
		GameObject list = Make("skillList");
		list.AddComponent<UISkillList>();
		list.SetActive(true);
		GameObject go = Make("grid");
		go.AddComponent<UIGrid>();
		UISkillListingGrid g = go.AddComponent<UISkillListingGrid>();
		g.list_item_prefab = pf;
		g._typeActive();
		go.SetActive(true);
		UISkillItem[] it = Kids(go.transform).Select(t => t.GetComponent<UISkillItem>()).ToArray();
		// Active skills come in this order; descriptions are colour-tagged name, type, text and
		// required level, and each item's tween target is the skillList object made above.
		Assert.Equal(new[] { 1, 2, 100, 101, 500, 501 }, it.Select(i => i.skillId));
		Assert.Equal("Bash\n[ffff55]Active\n[77cc55]Bashes the enemy into oblivion\n[ffffff]Required Level 1", it[0].lbl_desc.text);
		Assert.Same(list, it[5].GetComponent<UIPlayTween>().tweenTarget);

		// Changing type takes a deactivate/activate cycle; exactly five children after it show the
		// six active items were removed.
		go.SetActive(false);
		g._typePassive();
		go.SetActive(true);
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, Kids(go.transform).Select(t => t.GetComponent<UISkillItem>().skillId));
		Assert.Contains("[ffff55]Passive", go.transform.GetChild(0).GetComponent<UISkillItem>().lbl_desc.text);
	}

	[Fact]
	public void InventoryGridColoursItemsByRarity()
	{
		WarriorScript h = Level();
		List<Equipment> items = h.GetComponent<SevenPlayer>().playerItems;
		items.AddRange(ItemManager.instance.equipment_list);
		GameObject pf = EngineHost.Prefab("cell");
		pf.AddComponent<InvItemHandler>();
		pf.AddComponent<UIButton>();
		GameObject go = Make("inventory");
		go.AddComponent<UIGrid>();
		UIInventoryGridScript g = go.AddComponent<UIInventoryGridScript>();
		g.uigrid_item_prefab = pf;
		g.uigrid_item_blank_prefab = EngineHost.Prefab("blank");
		go.SetActive(true);
		Transform[] c = Kids(go.transform);
		UIButton[] b = c.Take(6).Select(t => t.GetComponent<UIButton>()).ToArray();
		Assert.Equal(15, c.Length);
		Assert.Equal(new[] { "sword", "sword", "chest", "chest", "sword", "boots" }, b.Select(x => x.normalSprite));
		// Sprite and default colour follow each of the six item cells, the colour set by the
		// item's rarity.
		Assert.Equal(new[] { Color.white, Color.blue, Color.blue, Color.yellow, Color.cyan, Color.magenta }, b.Select(x => x.defaultColor));
		// Each cell's handler holds the very Equipment object, and the item's index is stamped as
		// invId, 5 for the sixth.
		Assert.Same(items[5], c[5].GetComponent<InvItemHandler>().equipment);
		Assert.Equal(5, items[5].invId);
		Assert.All(c.Skip(6), t => Assert.Equal("blank(Clone)", t.name));

		// Deactivating the grid is expected to destroy every cell.
		go.SetActive(false);
		Assert.Equal(0, go.transform.childCount);
	}

	[Fact]
	public void StatsPageShowsTheHerosStats()
	{
		WarriorScript h = Level();
		// Every SevenPlayerStats field but the first gets its own index: the second field 0, the
		// third 1, and so on.
		var st = typeof(SevenPlayerStats).GetFields().Skip(1).ToArray();
		for (int i = 0; i < st.Length; i++)
			st[i].SetValue(h.stats, i);
		GameObject go = Make("stats");
		UIStatsScript s = go.AddComponent<UIStatsScript>();
		s.heroStats = h;
		var f = typeof(UIStatsScript).GetFields().Where(x => x.FieldType == typeof(UILabel)).ToArray();
		foreach (var x in f)
			x.SetValue(s, Add<UILabel>(x.Name, go.transform));
		go.SetActive(true);
		// Each UILabel field got a label named after it; the first shows the name "Ryu", the next
		// fourteen the stats 0 to 13 in field order.
		Assert.Equal("Ryu,0,1,2,3,4,5,6,7,8,9,10,11,12,13", string.Join(",", f.Select(x => ((UILabel)x.GetValue(s)).text)));
	}

	[Fact]
	public void ProjectileTowerFiresAtItsRateAndItsShotsHit()
	{
		WarriorScript h = Level();
		GameManager.instance.m_Attractor = new[] { Add<FauxGravityAttractor>("planet", null) };
		GameObject pf = EngineHost.Prefab("shot");
		new GameObject("trigger").transform.parent = pf.transform;
		pf.AddComponent<FauxGravityBody>();
		pf.AddComponent<ParticleBaseController>();
		pf.AddComponent<Rigidbody>();
		pf.AddComponent<Shot>();
		pf.transform.GetChild(0).gameObject.AddComponent<ParticleTriggerController>().isPlayer = false;
		GameObject go = Make("tower");
		ProjectileTowerScript t = go.AddComponent<ProjectileTowerScript>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Animator>();
		t.projectilePrefab = pf;
		t.rangedTarget = go.transform;
		t.projectileGameObject = go;
		t.projectileFiringClip = new AnimationClip { length = 0.5f };
		// Rate 1 with a 0.5 s firing clip is expected to yield two shots in 2 s, so Shot.n is 2.
		t.rateOfFire = 1f;
		go.SetActive(true);
		Run(2f);
		Assert.Equal(2, Shot.n);

		ParticleBaseController p = Object.FindObjectOfType<ParticleBaseController>();
		ParticleTriggerController tr = p.GetComponentInChildren<ParticleTriggerController>();
		EnemyBossAI boss = Boss();
		// Each rating is aimed at the hero (isPlayer false) and the boss (isPlayer true); both end
		// at 90 and the level total at 10, so each takes one 10-point hit and only one side's
		// damage is totalled.
		foreach (int r in new[] { 0, 100 })
		{
			p.hit_rating = r;
			tr.isPlayer = false;
			tr.SendMessage("OnTriggerEnter", Hit(h));
			tr.isPlayer = true;
			tr.SendMessage("OnTriggerEnter", Hit(boss));
		}
		Assert.Equal(new[] { 90, 90, 10 }, new[] { h.stats.hp, boss.hp, GameManager.instance.TotalDamageInLevel });

		// With a 1 s interval the boss is teleporting at 1.5 s; a shot hitting a collider named
		// teleport_bounds, linked to the boss, is expected to leave it at y 0, not the target's y
		// 1.
		boss.teleportInterval = 1f;
		boss.teleportTarget = Make("there").transform;
		boss.teleportTarget.position = Vector3.up;
		Run(1.5f);
		Assert.True(boss.isTeleporting);
		tr.isPlayer = false;
		p.linkedBossAI = boss;
		tr.SendMessage("OnTriggerEnter", Add<Collider>("teleport_bounds", null));
		Run(2f);
		Assert.Equal(0f, boss.transform.position.y);
	}

	[Fact]
	public void TrapperDamagesOnlyInItsDamageWindow()
	{
		WarriorScript h = Level();
		GameObject go = Make("trapper");
		TrapperTowerScript t = go.AddComponent<TrapperTowerScript>();
		go.AddComponent<Animator>();
		t.trapperGameObject = go;
		t.attackClip = new AnimationClip { length = 1f };
		t.hitRating = 100;
		TrapperDamageScript d = Add<TrapperDamageScript>("jaws", go.transform);
		d.trapperScript = t;
		go.SetActive(true);
		List<int> hp = new List<int>();
		// Collisions come at 0.1, 0.8 and 1.3 s after activation; only the one at 0.8 s, inside
		// the damage window, costs 10 hp.
		foreach (float s in new[] { 0.1f, 0.7f, 0.5f })
		{
			Run(s);
			d.SendMessage("OnCollisionEnter", new Collision(Hit(h)));
			hp.Add(h.stats.hp);
		}
		Assert.Equal(new[] { 100, 90, 90 }, hp);
	}

	[Fact]
	public void HeroControlsMoveJumpAndCastSkills()
	{
		WarriorScript h = Level();
		h.stats.hit = 100;
		h.mHeroSkills[0] = 1;
		EnemyBossAI boss = Boss();
		h.targets.Add(boss.gameObject);
		GameObject go = Make("ui");
		UIButtonControlsEventHandler l = Add<UIButtonControlsEventHandler>("left", go.transform);
		UIButtonControlsEventHandler r = Add<UIButtonControlsEventHandler>("right", go.transform);
		r.isLeftControl = false;
		UIButtonPressEventReciever j = Add<UIButtonPressEventReciever>("jump", go.transform);
		UIBtnAction a0 = Add<UIBtnAction>("skill1", go.transform);
		UIBtnAction a1 = Add<UIBtnAction>("skill2", go.transform);
		a1.actionID = 1;
		go.SetActive(true);
		// Holding left for 1 s moves the hero to x -5, 5 units a second, facing -1; pressing right
		// turns it to 1.
		l.SendMessage("OnPress", true);
		Run(1f);
		Assert.Equal(-5f, h.transform.position.x, 3);
		Assert.Equal(-1, PlayerManager.use.playerFaceDirection);
		l.SendMessage("OnPress", false);
		r.SendMessage("OnPress", true);
		Run(0.1f);
		Assert.Equal(1, PlayerManager.use.playerFaceDirection);

		Rigidbody rb = h.GetComponent<Rigidbody>();
		j.SendMessage("OnPress", true);
		Run(0.5f);
		Assert.Equal(6f, rb.velocity.y, 3);
		h.SendMessage("OnCollisionEnter", new Collision(Hit(boss)));
		Run(0.5f);
		Assert.Equal(12f, rb.velocity.y, 3);

		// Slot 0 holds Bash and the second button uses action 1; the boss is at 60 hp after 1 s
		// and 20 after 1.5 s more.
		a0.SendMessage("OnPress", true);
		a1.SendMessage("OnPress", true);
		Run(1f);
		Assert.Equal(60, boss.hp);
		Run(1.5f);
		Assert.Equal(20, boss.hp);
	}

	[Fact]
	public void MeleeHitBoxAttacksEnemiesInReach()
	{
		WarriorScript h = Level();
		h.stats.hit = 100;
		EnemyBossAI boss = Boss();
		WarriorHitBoxScript s = Add<WarriorHitBoxScript>("sword", h.transform);
		s.parentScript = h;
		// One stay with the boss's hit box starts the attack and makes the boss the only target;
		// one hit within 0.7 s leaves it at 80.
		s.SendMessage("OnTriggerStay", Hit(boss));
		Assert.True(h.animator.GetBool("isAttacking"));
		Assert.Same(boss.gameObject, h.targets.Single());
		Run(0.7f);
		Assert.Equal(80, boss.hp);

		// An exit in the same frame as a stay removes the target and stops the attack, so no more
		// damage lands.
		s.SendMessage("OnTriggerStay", Hit(boss));
		s.SendMessage("OnTriggerExit", Hit(boss));
		Run(0.7f);
		Assert.Equal(80, boss.hp);
		Assert.Empty(h.targets);
		Assert.False(h.animator.GetBool("isAttacking"));
	}

	[Fact]
	public void WarpPointMarksTheHeroInPortal()
	{
		WarriorScript h = Level();
		WarpPointManager w = Add<WarpPointManager>("warp", null);
		w.area_id = 3;
		w.SendMessage("OnTriggerStay", Hit(h));
		Assert.True(h.isInPortal);
		Assert.Equal(3, h.targetAreaID);
		w.SendMessage("OnTriggerExit", Hit(h));
		Assert.False(h.isInPortal);
	}

	[Fact]
	public void EquippedWeaponIsMounted()
	{
		EngineHost.Prefab("axe", "weapons/axe");
		WeaponAttributes got = null;
		// Each call builds a fresh mount with a default weapon and two named entries; got,
		// captured by the handler, keeps the last mounted entry.
		WeaponManager Mount()
		{
			GameObject go = Make("mount");
			WeaponManager m = go.AddComponent<WeaponManager>();
			m.defaultWeapon = Make("sword", go.transform);
			m.defaultWeapon.SetActive(true);
			m.weaponList = new[] { new WeaponAttributes { weaponName = "spear" }, new WeaponAttributes { weaponName = "axe" } };
			m.onWeaponMounted += w => got = w;
			go.SetActive(true);
			Run(0.1f);
			return m;
		}
		WeaponManager d = Mount();
		Assert.True(d.defaultWeapon.activeSelf);
		Assert.Null(got);
		Assert.Equal(1, d.transform.childCount);

		// With "axe" saved, the axe is instantiated under the mount, the default hidden and the
		// event given the "axe" entry.
		PlayerPrefs.SetString(SevenConstants.PLAYER_EQUIPPED_WEAPON_RESOURCE_NAME, "axe");
		WeaponManager a = Mount();
		Assert.False(a.defaultWeapon.activeSelf);
		Assert.True(a.transform.Find("axe(Clone)").gameObject.activeInHierarchy);
		Assert.Same(a.weaponList[1], got);
	}
}
