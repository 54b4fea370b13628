/*
 * Sets up an enemy when it starts: it picks its behaviour state, hit points, speed, damage and
 * reward from its GameObject name, then derives its coins and XP and registers it with the map.
 * Shared defaults are set first, and each name block then overwrites only the fields it needs. The
 * name checks are mostly separate if statements, so when a name matches more than one, the later
 * block wins for every field they both set. The final steps depend on everything set before them:
 * coins and XP come from the final hp and rewardRatio, and the intro state is chosen only after
 * defaultState is known.
 */
using UnityEngine;

public partial class Enemy : GameObj {
	/// <summary>
	/// Runs on the Unity Start message. Every value below is set from the current GameUI ratios and
	/// difficulty, so those must already hold this run's settings when the enemy spawns.
	/// </summary>
	void Start () {
		// On the character select screen no enemy logic runs at all. Destroy(this) removes only
		// this component, not the GameObject, and the return skips every later step, including
		// base.Start.
		if (GameUI.state == GameUI.ST_CHARSELECT) {
			Destroy(this);
			return;		
		}
		// GameObj's own setup runs before this class touches the rigidbody or any stats, so its
		// defaults are overwritten here and not the other way round.
		base.Start();
		// Reuses an existing Rigidbody or adds one. It starts kinematic with gravity off, so
		// scripts move it; a few name blocks below switch isKinematic off so those enemies are
		// moved by physics instead.
		rigidbody = GetComponent<Rigidbody>();
		if (!rigidbody)
			rigidbody = gameObject.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		rigidbody.freezeRotation = true;
		
		initFlash();
		// If the prefab has no death effect, the first entry of the map manager's fxList is used,
		// so that list must hold at least one entry.
		if (fxDie == null)
			fxDie = MapManager.GetInstance().fxList[0];

		// Shared defaults for every enemy. For example, with aiHPRatio 2 an enemy that no name
		// block overrides keeps hp 1.5 × 2 = 3 and walkSpeed 0.35.
		teamID = 2;
		walkSpeed = defaultWalkSpeed = 0.35f;
		rewardRatio = 1;
		damage = baseDamage = 20*GameUI.aiDamageRatio;
		hp = 1.5f*GameUI.aiHPRatio;

		dieState = GameObj.S_DIE;
		// The death sound key is built from the object name, so "enemyrock1" gives
		// "enemyrock1death".
		dieSound = name+"death";


		// Boss blocks set both hp and maxHP and usually an introState built by adding an AI_
		// offset to the boss state constant. For example, with bossHPRatio 1, Schlurgle gets 230 +
		// 230 = 460 hp.
		if (name == "bossschlurgle") {
			walkSpeed = defaultWalkSpeed = 0.4f;
			defaultState = BOSSSCHLURGLE;
			weaponResistance = 0.5f;
		    introState = BOSSSCHLURGLE+AI_INTRO;
            hp = maxHP = 230+230*GameUI.bossHPRatio;
			GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("SCHLURGLE THE WISE"));
		}

		// These four part names set hp only; maxHP is left as it was.
		if (name == "schlurglebody")
			hp = 150*GameUI.bossHPRatio;
		if (name == "schlurglespawner")
			hp = 200*GameUI.bossHPRatio;
		if (name == "schlurglebiggun")
            hp = 300 * GameUI.bossHPRatio;
		
		if (name == "schlurglespray")
			hp = 200*GameUI.bossHPRatio;
		
		if (name == "enemyghost") {
			// The ghost starts with its child collider off, and white × 0 gives a colour with zero
			// alpha, so it starts invisible and cannot be hit.
			GetComponentInChildren<BoxCollider>().enabled = false;
			GetComponentInChildren<SpriteRenderer>().color = Color.white*0;
			defaultState = ENEMYGHOST;
		    introState = ENEMYGHOST+AI_INTRO;
            hp = maxHP = 1 + 1 * GameUI.aiHPRatio;
		}
		if (name == "enemyscorpion1") {
			defaultState = ENEMYSCORPION1;
            hp = maxHP = 10 + 10 * GameUI.aiHPRatio;
		}
		
		if (name == "enemyghostwall") {
			defaultState = ENEMYGHOSTWALL;
            hp = maxHP = 5 * GameUI.aiHPRatio;
		}
			
		
		// Set to 1 hp and not targetable.
		if (name == "bosstumbler") {
			isTargetable = false;
			defaultState = BOSSTUMBLER;
		    introState = BOSSTUMBLER+AI_INTRO;
			hp = 1;
		}
		if (name == "bosstumblerfan") {
			isTargetable = false;
			defaultState = BOSSTUMBLERFAN;
			// Speed grows with difficulty: at difficulty 2 this is 0.2 + 0.16 = 0.36.
			walkSpeed = 0.2f+GameUI.difficulty*0.08f;
		}
		
		if (name == "bosstumblerbot") {
			hitSound = "hit2";
			defaultState = BOSSTUMBLERBOT;
		    introState = BOSSTUMBLERBOT+AI_INTRO;
            hp = maxHP = 190 + 150 * GameUI.bossHPRatio;
		}
			
		
		if (name == "enemywalker1") {
			defaultState = ENEMYWALKER1;
            hp = maxHP = 4 + 2 * GameUI.aiHPRatio;
			walkSpeed = 0.4f+GameUI.difficulty*0.2f;
			// Turning isKinematic off hands this walker's movement to physics; gravity stays off
			// from the setup above.
			rigidbody.isKinematic = false;
		}
		if (name == "enemywallturret1") {
			defaultState = ENEMYWALLTURRET1;
            hp = maxHP = 30 + 20 * GameUI.aiHPRatio;
			walkSpeed = 0.4f+GameUI.difficulty*0.2f;
		}
		if (name == "enemycrawler1") {
			defaultState = ENEMYCRAWLER1;
            hp = maxHP = 3 + 2 * GameUI.aiHPRatio;
			walkSpeed = 0.3f+GameUI.difficulty*0.1f;
		}
		if (name == "enemycargo") {
			defaultState = ENEMYCARGO;
            hp = maxHP = 14 + 10 * GameUI.aiHPRatio;
			phaseFrame = 0;
			baseDamage = damage = 20+20*GameUI.aiDamageRatio;
			walkSpeed = 0.4f+GameUI.difficulty*0.2f;
			// Copies the parent's link array, so objParent must already be set when Start runs.
			objLink = objParent.objLink;
		}
		// A prefix match, so every name beginning "stage13debris" shares this state.
		if (name.StartsWith("stage13debris")) {
			defaultState = STAGE13DEBRIS;
		}
			
		
		if (name == "bossinvidious") {
			print ("bossInvidous");
			defaultState = BOSSINVIDIOUS;
		    introState = BOSSINVIDIOUS+AI_INTRO;
            hp = maxHP = 400 + 310 * GameUI.bossHPRatio;
			GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("PRINCE INVIDIOUS"));
			weaponResistance = 0.4f;
		}

		if (name == "enemysewerbot") {
			defaultState = ENEMYSEWERBOT;
		}
		if (name == "enemysai") {
			defaultState = ENEMYSAI;
            hp = maxHP = 150 + 70 * GameUI.bossHPRatio;
		}
		if (name == "bossatomicall") {
			defaultState = BOSSATOMICALL;
		    introState = BOSSATOMICALL+AI_INTRO;
		    dieState = BOSSATOMICALL + AI_DIE;
            hp = maxHP = 560 * GameUI.bossHPRatio;
			// Gathers every Enemy component in this object's hierarchy. GetComponentsInChildren
			// includes the object's own Enemy too, so objPet also contains this boss.
			objPet = GetComponentsInChildren<Enemy>();
		}
		if (name == "bossatomicboy") {
			defaultState = BOSSATOMICBOY;
		    introState = BOSSATOMICBOY+AI_IDLE;
            hp = maxHP = 20 + 12 * GameUI.bossHPRatio;
		}

		// Two names share one state and one set of stats.
		if (name == "enemyminerrobot2" || name == "enemyminerrobot3") {
			defaultState = ENEMYMINEROBOT2;
			hp = maxHP = 90+30*GameUI.aiHPRatio;
			walkSpeed = defaultWalkSpeed = 0.35f;
		}
		if (name == "enemysubmarine1") {
			// Submarines 1 and 2 move straight and 3 and 4 zigzag; the pairs differ only in speed.
			defaultState = ENEMYSUBMARINESTRAIGHT;
			hp = maxHP = 3+2*GameUI.aiHPRatio;
			walkSpeed = defaultWalkSpeed = 0.6f;
		}
		if (name == "enemysubmarine2") {
			defaultState = ENEMYSUBMARINESTRAIGHT;
			hp = maxHP = 3+2*GameUI.aiHPRatio;
			walkSpeed = defaultWalkSpeed = 0.6f;
		}
		if (name == "enemysubmarine3") {
			defaultState = ENEMYSUBMARINEZIGZAG;
			hp = maxHP = 3+2*GameUI.aiHPRatio;
			walkSpeed = defaultWalkSpeed = 0.5f;
		}
		if (name == "enemysubmarine4") {
			defaultState = ENEMYSUBMARINEZIGZAG;
			hp = maxHP = 3+2*GameUI.aiHPRatio;
			walkSpeed = defaultWalkSpeed = 0.5f;
		}
		
		// The spawner scales with aiHPRatio, while the other fortress parts scale with
		// bossHPRatio.
		if (name == "bossfortressspawner") {
			defaultState = BOSSFORTRESSSPAWNER;
			hp = maxHP = 30+10*GameUI.aiHPRatio;
		}
		if (name == "bossfortressturret") {
			defaultState = BOSSFORTRESSTURRET;
			hp = maxHP = 40+20*GameUI.bossHPRatio;
		}
		if (name == "bossfortresslaser") {
			defaultState = BOSSFORTRESSTURRETLARGE;
			hp = maxHP = 60+80*GameUI.bossHPRatio;
		}
		if (name == "bossfortress") {
			defaultState = BOSSFORTRESS;
			hp = maxHP = 100+100*GameUI.bossHPRatio;
			GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("THE FORTRESS"));
		}
		if (name == "enemyturretvertical") {
			defaultState = TURRETVERTICAL;
			hp = maxHP = 40+18*GameUI.aiHPRatio;
		}
		
		if (name == "enemyrockpillar1") {
			defaultState = ENEMYROCKPILLAR;
			hp = maxHP = 30+15*GameUI.aiHPRatio;
		}
		
		if (name == "enemymissilesilo1") {
			defaultState = ENEMYMISSILESILO;
            hp = maxHP = 3 + 3 * GameUI.aiHPRatio;
		}
		if (name == "stage11door") {
			defaultState = STAGE11DOOR;
			hp = maxHP = 40+10*GameUI.aiHPRatio;
		}
		
		if (name == "bossbehemothmonster") {
			weaponResistance = 0.4f;
			defaultState = BOSSBEHEMOTHMONSTER;
		    introState = BOSSBEHEMOTHMONSTER+AI_INTRO;
			hp = maxHP = 400+280*GameUI.aiHPRatio;
		}
		if (name == "behemothspawner") {
			defaultState = BOSSBEHEMOTHSPAWNER;
			hp = maxHP = 10*GameUI.aiHPRatio;
		}
		if (name == "behemothturretsmall") {
			defaultState = BOSSBEHEMOTHTURRETSMALL;
			hp = maxHP = 30*GameUI.aiHPRatio;
		}
		if (name == "behemothturretlarge") {
			defaultState = BOSSBEHEMOTHTURRETLARGE;
			hp = maxHP = 40+35*GameUI.aiHPRatio;
		}
		if (name == "behemothturretmissile") {
			defaultState = BOSSBEHEMOTHTURRETMISSILE;
			hp = maxHP = 20+20*GameUI.aiHPRatio;
		}
		// A prefix match. The start scale is read from objLink[1], so this object needs at least
		// two linked objects.
		if (name.StartsWith("behemoththruster")) {
			defaultState = BOSSBEHEMOTHTHRUSTER;
			startScale = objLink[1].transform.localScale;
			hp = maxHP = 30*GameUI.aiHPRatio;
		}
		if (name.StartsWith("enemyturretring")) {
			defaultState = ENEMYTURRETRING;
			hp = maxHP = 5*GameUI.aiHPRatio;
		}
		
		
		// Rings are not targetable and keep the default hp.
		if (name=="enemyring1") {
			defaultState = ENEMYRING1;
			isTargetable = false;
				}
		if (name=="enemyring2") {
			defaultState = ENEMYRING2;
			isTargetable = false;
				}

		if (name=="enemyplane1") {
			defaultState = ENEMYPLANE1;
			walkSpeed = defaultWalkSpeed = 0.45f;
		}
		if (name=="enemyplane2") {
			defaultState = ENEMYPLANE2;
			walkSpeed = defaultWalkSpeed = 0.5f;
			hp = 1;
		}
		
		if (name=="enemytrooper") {
			defaultState = ENEMYTROOPER;
			walkSpeed = defaultWalkSpeed = 0.2f;
			rigidbody.isKinematic = false;
		}
		if (name=="enemytrooper2") {
			defaultState = ENEMYTROOPER;
			walkSpeed = defaultWalkSpeed = 0.2f;
			rigidbody.isKinematic = false;
		}
		// Trail pieces have a fixed 0.5 hp that does not scale with aiHPRatio.
		if (name=="enemytrail1" || name == "enemytrail2") {
			defaultState = ENEMYTRAILER;
			walkSpeed = 0.3f;
			hp = maxHP = 0.5f;
		}
		
		if (name=="enemychopper") {
			walkSpeed = 0.17f;
			defaultState = ENEMYCHOPPER;
			rigidbody.isKinematic = false;
		}
		
		if (name=="turretcrushinator") {
			defaultState = TURRETCRUSHINATOR;
			hp = maxHP = 40*GameUI.bossHPRatio;
		}
		
		if (name=="enemyturretbullet") {
			defaultState = ENEMYTURRETBULLET;
            hp = maxHP = 7 * GameUI.aiHPRatio;
		}
		
		if (name=="enemyturret3way") {
			defaultState = ENEMYTURRET3WAY;
			hp = maxHP = 4+8*GameUI.aiHPRatio;
			
			// Reads transform.parent, so this turret must always have a parent. When that parent
			// is itself an Enemy, removeRangeX is widened to 200.
			if (transform.parent.GetComponent<Enemy>())
				removeRangeX = 200;
		}
		
		if (name=="enemyturretlaser") {
			defaultState = ENEMYTURRETLASER;
			hp = maxHP = 4+8*GameUI.aiHPRatio;
		}
		
		if (name=="enemyturrettower") {
			defaultState = ENEMYTURRETTOWER;
			hp = maxHP = 10*GameUI.aiHPRatio;
		}
		// All three towers share one state and differ only in hp and removal range.
		if (name=="enemyturrettower2") {
			defaultState = ENEMYTURRETTOWER;
			hp = maxHP = 4+3*GameUI.aiHPRatio;
			removeRangeX = 100;
		}
		if (name=="enemyturrettower3") {
			defaultState = ENEMYTURRETTOWER;
			hp = maxHP = 20+10*GameUI.aiHPRatio;
			removeRangeX = 250;
		}
		
		if (name == "bosscrushinator") {
			isTargetable = false;
			// The coin drop point is moved 15 units above the boss.
			coinPos = Vector3.up*15;
			defaultState = BOSSCRUSHINATOR;
		    introState = BOSSCRUSHINATOR+AI_INTRO;
			weaponResistance = 0.2f;
			walkSpeed = 0.15f;
            hp = maxHP = 30 + 100 * GameUI.bossHPRatio;

			// Map 8 takes a separate branch: lower hp, registration as a mid-boss instead of the
			// main boss, and double reward. Bossterrivore, Blackbird, Kojorius and Halcyon below
			// follow the same pattern.
			if (GameUI.mapID == 8) {
                hp = maxHP = 40 + 60 * GameUI.bossHPRatio;
				GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("THE CRUSHINATOR"));
				rewardRatio = 2;
			}
			else
				GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("THE CRUSHINATOR"));
		}
		
		// Only the rocks form an else-if chain. Each gets a random speed term from Common.Rnd on
		// top of 0.07. Rock 3 has no custom dieState and rewardRatio 0, so its coin count works
		// out to 0.
		if (name=="enemyrock1") {
			defaultState = ENEMYROCK1;
		    dieState = ENEMYROCK1+AI_DIE;
            hp = maxHP = 7 * GameUI.aiHPRatio;
			walkSpeed = 0.07f+Common.Rnd(0.04f);
			rewardRatio = 0.5f;
		}
		else if (name=="enemyrock2") {
			defaultState = ENEMYROCK2;
            hp = maxHP = 7 * GameUI.aiHPRatio;
		    dieState = ENEMYROCK2+AI_DIE;
			walkSpeed = 0.07f+Common.Rnd(0.04f);
			rewardRatio = 0.5f;
		}
		else if (name=="enemyrock3") {
			defaultState = ENEMYROCK3;
            hp = maxHP = 4 * GameUI.aiHPRatio;
			walkSpeed = 0.07f+Common.Rnd(0.04f);
			rewardRatio = 0.0f;
		}
		
		if (name=="enemyminerrobot1") {
			walkSpeed = 0.15f;
			defaultState = ENEMYMINERROBOT1;
			rigidbody.isKinematic = false;
		}
		if (name=="enemymineship1") {
			walkSpeed = 0.2f;
			defaultState = ENEMYMINERSHIP1;
			hp = maxHP = 50+20*GameUI.aiHPRatio;
		}
		if (name=="enemyspawner1") {
			defaultState = ENEMYSPAWNER1;
			hp = maxHP = 12*GameUI.aiHPRatio;
			rewardRatio = 0.5f;
		}
		
		if (name=="bossterrivore") {
			defaultState = BOSSTERRIVORE;
			walkSpeed = 0.15f;
            hp = maxHP = 240 * GameUI.bossHPRatio;

			if (GameUI.mapID != 8) {
			     introState = BOSSTERRIVORE+AI_INTRO;
			    GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("THE TUNNELING TERRIVOR"));
			}
			else {
				hp = maxHP = 120 + 120 * GameUI.bossHPRatio;
				GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("THE TUNNELING TERRIVOR"));
				rewardRatio = 2;
			}
		}

		// A prefix match that covers "terrivore…" parts but not "bossterrivore", which does not
		// start with that prefix. Part hp gets a random term seeded with this object.
		if (name.StartsWith("terrivore")) {
			defaultState = BOSSTERRIVOREPART;
		    dieState = BOSSTERRIVOREPART+AI_DIE;
			hp = 3+4*GameUI.bossHPRatio+Common.Rnd(2f,this);
			weaponResistance = 0.6f;
		}
		
		
		if (name=="enemytank1") {
			defaultState = ENEMYTANK1;
			walkSpeed = defaultWalkSpeed = 0.1f;
			rigidbody.isKinematic = false;
			hp = 3+5*GameUI.aiHPRatio;
		}
		
		if (name=="enemybomber1") {
			defaultState = ENEMYBOMBER1;
			walkSpeed = defaultWalkSpeed = 1.2f;
			hp = 15*GameUI.aiHPRatio;
		}
		
		if (name=="enemytower1") {
			defaultState = ENEMYTOWER1;
			hp = maxHP = 15+35*GameUI.aiHPRatio;
		}
		
		// Buildings are put on team -1 and deal no damage.
		if (name.StartsWith("buildingp")) {
			teamID = -1;
			damage = baseDamage = 0;
			hp = 8+8*GameUI.aiHPRatio;
			rigidbody.isKinematic = false;
			isTargetable = false;
			rewardRatio = 0.3f;
		}
		if (name.StartsWith("stage3car")) {
			damage = baseDamage = 0;
			isTargetable = false;
		}


		
		if (name=="bossblackbird") {
			defaultState = BOSSBLACKBIRD;
		    introState = BOSSBLACKBIRD+AI_INTRO;
			// At difficulty 0 this boss deals 15 instead of 20 base damage, each scaled by
			// aiDamageRatio.
			if (GameUI.difficulty == 0)
				damage = baseDamage = 15*GameUI.aiDamageRatio;
            else
				damage = baseDamage = 20*GameUI.aiDamageRatio;
			walkSpeed = 0.15f;
            hp = maxHP = 30 + 280 * GameUI.bossHPRatio;
			if (GameUI.mapID == 8) {
				hp = maxHP = 90+160*GameUI.bossHPRatio;
				GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("BLACK BIRD"));
				rewardRatio = 2;
			}
			else
				GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("BLACK BIRD"));

			// The "real" child is switched off first, then three of its children are switched on.
			// They stay inactive in the hierarchy until "real" itself is activated again, but they
			// will show as soon as it is.
			transform.Find("real").gameObject.SetActive(false);
			transform.Find("real/areaprone").gameObject.SetActive(true);
			transform.Find("real/wall0").gameObject.SetActive(true);
			transform.Find("real/wall1").gameObject.SetActive(true);
		}
		
		if (name.StartsWith("stage4door")) {
			damage = baseDamage = 0;
			hp = 40*GameUI.aiHPRatio;
			isTargetable = false;
		}

		
		// This one always registers as a mid-boss with reward 2; only its hp depends on the map.
		if (name=="enemybrain") {
			defaultState = ENEMYBRAIN;
			walkSpeed = 0.15f;
			if (GameUI.mapID == 8)
                hp = maxHP = 10 + 60 * GameUI.bossHPRatio;
			else
				hp = maxHP = 120*GameUI.bossHPRatio;
			GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("BRAIN"));
			rewardRatio = 2;
		}
		
		
		if (name=="bosskojorius") {
			// Moves the boss 40 units above spawnPos before anything else uses its position.
			transform.position = pos = spawnPos+Vector3.up*40;
			defaultState = BOSSKOJORIUS;
		    dieState = BOSSKOJORIUS+AI_DIE;
		    introState = BOSSKOJORIUS+AI_INTRO;
			walkSpeed = 0.15f;
			hp = maxHP = 150*GameUI.bossHPRatio;
			if (GameUI.mapID == 8) {
				hp = maxHP = 60+60*GameUI.bossHPRatio;
				GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("HALCYON"));
				rewardRatio = 2;
			}
			else
				GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("HALCYON"));


			objPet = GetComponentsInChildren<Enemy>();
		}
		if (name=="enemykojoriusbird") {
			defaultState = BOSSKOJORIUSPART;
			weaponResistance = 0.15f;
			if (GameUI.mapID == 8)
				hp = maxHP = 8+6*GameUI.bossHPRatio;
			else
				hp = maxHP = 8+6*GameUI.bossHPRatio;
			// Starts each bird's animation at a random point so the birds do not flap in step.
			GetComponent<Animation>()["enemykojoriusbirdanim"].normalizedTime = Common.Rnd(1f);
			// The parent Enemy must be read before the reparent two lines down. spawnPos is stored
			// as this bird's offset from that parent, and the bird is then moved under the room
			// root.
			objParent = transform.parent.GetComponent <Enemy>();
			spawnPos = transform.position-objParent.transform.position;
			transform.parent = MapManager.rootRoom.transform;
		}
		
		if (name=="enemyskybreaker") {
			defaultState = ENEMYSKYBREAKER;
			isTargetable = false;
			walkSpeed = 0.12f;
			removeRangeX = 100;
			hp = maxHP = 30*GameUI.aiHPRatio;
		}
		// Shares the skybreaker state but does not walk, and it is removed from a wider range.
		if (name=="enemysuperskybreaker") {
			defaultState = ENEMYSKYBREAKER;
		    dieState = ENEMYSKYBREAKER+AI_DIE;
			isTargetable = false;
			walkSpeed = 0;
			removeRangeX = 260;
			hp = maxHP = 30*GameUI.aiHPRatio;
		}
		if (name=="enemyskybreakerturret") {
			defaultState = ENEMYSKYBREAKERBEAM;
			hp = maxHP = 3+5*GameUI.aiHPRatio;
		}
		if (name=="enemyskybreakerspawner") {
			defaultState = ENEMYSKYBREAKERSPAWNER;
			hp = maxHP = 3+5*GameUI.aiHPRatio;
		}
		if (name=="enemysuperturret") {
			defaultState = ENEMYSKYBREAKERBEAM;
            hp = maxHP = 13 + 6 * GameUI.aiHPRatio;
		}
		if (name=="enemysuperspawner") {
			defaultState = ENEMYSUPERSPAWNER;
            hp = maxHP = 13 + 6 * GameUI.aiHPRatio;
		}
		if (name=="enemyhunter1") {
			defaultState = ENEMYHUNTER1;
			walkSpeed = defaultWalkSpeed = 0.4f;
			rewardRatio = 2;
		}
		if (name=="enemyhunterblack") {
			defaultState = ENEMYHUNTERBLACK;
			walkSpeed = defaultWalkSpeed = 0.5f;
			rewardRatio = 2;
		}
		if (name=="enemyplane3") {
			defaultState = ENEMYPLANE3;
			walkSpeed = defaultWalkSpeed = 0.5f;
		}
		if (name=="enemyplane4") {
			defaultState = ENEMYPLANE3;
			walkSpeed = defaultWalkSpeed = 0.6f;
		}
		if (name=="enemycruiser1") {
			defaultState = ENEMYCRUISER1;
			walkSpeed = defaultWalkSpeed = 0.14f;
			hp = maxHP = 19+14*GameUI.aiHPRatio;
		}
		if (name=="enemymineship2") {
			defaultState = ENEMYCRUISER1;
			walkSpeed = defaultWalkSpeed = 0.16f;
			hp = maxHP = 24+12*GameUI.aiHPRatio;
		}
		
		if (name=="bosshalcyon") {
			defaultState = BOSSHALCYON;
		    introState = BOSSHALCYON+AI_INTRO;
			walkSpeed = 0.15f;
            defaultWalkSpeed = walkSpeed;

            // Works out to 200 × bossHPRatio; on map 8 this is halved to 100 × bossHPRatio.
            hp = maxHP = 4 * (50 * GameUI.bossHPRatio);

	
			if (GameUI.mapID == 8) {
				hp = maxHP = 4*(25*GameUI.bossHPRatio);
				GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("CYCLONIUS"));
				rewardRatio = 2;
			}
			else
				GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("CYCLONIUS"));
		}
		if (name=="bosshalcyonturret") {
			weaponResistance = 0.4f;
			defaultState = BOSSHALCYONTURRET;
			hp = maxHP = 4+7*GameUI.bossHPRatio;
		}
		if (name=="bosshalcyonturretgrey") {
			defaultState = BOSSHALCYONTURRET;
			hp = maxHP = 7+8*GameUI.bossHPRatio;
			isTargetable = false;
		}
		// A prefix match; squid hp is lower on map 8.
		if (name.StartsWith("bosshalcyonsquid")) {
			defaultState = BOSSHALCYONSQUID;
			if (GameUI.mapID == 8)
				hp = maxHP = 25*GameUI.bossHPRatio;
			else
				hp = maxHP = 40*GameUI.bossHPRatio;
			walkSpeed = 0.5f;
		}
		
		if (name=="enemybigworm1") {
			defaultState = ENEMYBIGWORM;
			// invFrameHurt is raised to 2 for this worm, and coins drop 5 units along its forward
			// axis.
			invFrameHurt = 2;
			coinPos = transform.forward*5;
			walkSpeed = defaultWalkSpeed = 0.05f;
			rewardRatio = 2;
            hp = maxHP = 14 + 8 * GameUI.aiHPRatio;
		}
		if (name=="enemysmallworm1") {
			defaultState = ENEMYSMALLWORM;
			walkSpeed = defaultWalkSpeed = 0.05f;
			rewardRatio = 2;
		}
		if (name=="enemyinsect1") {
			defaultState = ENEMYINSECT1;
            hp = maxHP = 9 + 5 * GameUI.aiHPRatio;
			rewardRatio = 1.5f;
		}
		
		if (name=="bossprotohydra") {
			defaultState = BOSSPROTOHYDRA;
		    introState = BOSSPROTOHYDRA+AI_INTRO;
			weaponResistance = 0.5f;
            hp = maxHP = 300 + 300 * GameUI.bossHPRatio;
			GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("PROTOHYDRA"));
			// Offsets the two linked heads' animations by a third and two thirds of the cycle, so
			// the three heads move out of phase. objLink needs at least three entries.
			objLink[1].GetComponent<Animation>()["bossprotohydraanim"].normalizedTime = 0.33f;
			objLink[2].GetComponent<Animation>()["bossprotohydraanim"].normalizedTime = 0.66f;
		}

		if (name == "enemysnake1") {
			defaultState = ENEMYSNAKE1;
            hp = maxHP = 10 + 6 * GameUI.aiHPRatio;
			rewardRatio = 1.5f;

			// Each linked segment gets its index as spawnID and is handed this object's valList,
			// so the segments share that value with the head.
			for (int i=0; i<objLink.Length; i++) {
				objLink[i].GetComponent<GameObj>().spawnID = i;
				objLink[i].GetComponent<GameObj>().valList = valList;
			}

		}
		if (name == "enemywatcher1") {
			walkSpeed = defaultWalkSpeed = 0.3f;
			defaultState = ENEMYWATCHER1;
		    introState = ENEMYWATCHER1+AI_INTRO;
            hp = maxHP = 9 + 6 * GameUI.aiHPRatio;
			rewardRatio = 1.5f;
			
			// Starts 20 units above spawnPos if it spawned above the camera target height, and 20
			// units below otherwise.
			if (transform.position.y > MapManager.targetCamPos.y)
				transform.position = pos = spawnPos+Vector3.up*20;
			else
				transform.position = pos = spawnPos+Vector3.down*20;
		}
		
		if (name=="enemyboulder1") {
			defaultState = ENEMYBOULDER1;
		    dieState = ENEMYBOULDER1+AI_DIE;
			hp = maxHP = 11*GameUI.aiHPRatio;
			walkSpeed = 0.07f+Common.Rnd(0.04f);
		}
		
		if (name=="enemyboulder2") {
			defaultState = ENEMYBOULDER2;
			walkSpeed = 0.2f+Common.Rnd(0.05f);
		}
		
		if (name=="bossmalice") {
			defaultState = BOSSMALICE;
		    introState = BOSSMALICE+AI_INTRO;
		    dieState = BOSSMALICE+AI_DIE;
			hp = maxHP = 280*GameUI.bossHPRatio;
			GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("MALICE"));
			walkSpeed = 0.08f;
			weaponResistance = 0.6f;
		}
		
		if (name=="bossmalicehelper1") {
			defaultState = BOSSMALICEHELPER1;
			hp = maxHP = 5*GameUI.aiHPRatio;
			walkSpeed = 0.17f;
			print ("malice helper");
		}
		
		if (name=="bossmalicehelper2") {
			defaultState = BOSSMALICEHELPER2;
			hp = maxHP = 5*GameUI.aiHPRatio;
			walkSpeed = 0.17f;
		}
		
		
		if (name=="bossrecycler") {
			defaultState = BOSSRECYCLER;
		    introState = BOSSRECYCLER+AI_INTRO;
			hp = maxHP = 20+200*GameUI.bossHPRatio;
		}
		
		if (name=="bossrecyclerbot") {
			hitSound = "hit2";
			defaultState = BOSSRECYCLERBOT;
		    introState = BOSSRECYCLERBOT+AI_INTRO;
			walkSpeed = 0.25f;
			hp = maxHP = 100+140*GameUI.bossHPRatio;
		}
		
		if (name=="bossrecyclertrain") {
			hp = 1;
			defaultState = BOSSRECYCLERTRAIN;
			walkSpeed = 0.4f+GameUI.difficulty*0.1f;
		}
		
		// A prefix that also matches "bossrecyclertrash4". That object first gets this block's
		// speed and hp, then the exact-name block below replaces its hp and keeps this walkSpeed.
		if (name.StartsWith("bossrecyclertrash")) {
			defaultState = BOSSRECYCLERTRASH;
			walkSpeed = 0.28f+GameUI.difficulty*0.05f;
			hp = maxHP = 2+2*GameUI.bossHPRatio;
		}
		
		if (name=="bossrecyclertrash4") {
			defaultState = BOSSRECYCLERTRASH;
			hp = maxHP = 12+6*GameUI.bossHPRatio;
		}
		
		if (name=="enemybubble1") {
			defaultState = ENEMYBUBBLE1;
		    dieState = ENEMYBUBBLE1+AI_DIE;
			hp = maxHP = 8+7*GameUI.aiHPRatio;
		}
		
		if (name=="enemybubble2") {
			defaultState = ENEMYBUBBLE2;
		    dieState = ENEMYBUBBLE2+AI_DIE;
			hp = maxHP = 8+7*GameUI.aiHPRatio;
		}
		
		if (name=="enemybubble3") {
			defaultState = ENEMYBUBBLE3;
		    dieState = ENEMYBUBBLE3+AI_DIE;
			hp = maxHP = 4+3*GameUI.aiHPRatio;
		}
		if (name=="enemybubble4") {
			defaultState = ENEMYBUBBLE4;
			hp = maxHP = 2+1*GameUI.aiHPRatio;
		}
		
		if (name=="enemybaby") {
			// Baby enemies have very low hp and a random speed. For example, 0.34 + 0.2 from Rnd +
			// 0.28 at difficulty 2 gives up to 0.82.
			hp = 0.25f*GameUI.aiHPRatio;
			defaultState = ENEMYBABY;
			walkSpeed = 0.34f+Common.Rnd(0.2f,this);
			walkSpeed += GameUI.difficulty*0.14f;
		}
		
		if (name=="enemyvulprawn") {
			defaultState = ENEMYVULPRAWN;
            hp = maxHP = 60 + 18 * GameUI.aiHPRatio;
			walkSpeed = 0.16f;
		}
		
		if (name=="enemywormpurple") {
			defaultState = ENEMYWORMPURPLE;
            hp = maxHP = 30 + 30 * GameUI.aiHPRatio;
			rewardRatio = 1.5f;
			for (int i=0; i<objLink.Length; i++) {
				objLink[i].GetComponent<GameObj>().spawnID = i;
				objLink[i].GetComponent<GameObj>().valList = valList;
			}
		print ("purple!");
		}
		
		// Both swarm sizes register as a mid-boss under the same label.
		if (name=="enemyswarmbig") {
			walkSpeed = 0.2f;
			defaultState = ENEMYSWARMBIG;
            hp = maxHP = 60 + 40 * GameUI.aiHPRatio;
			GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("THE SWARM"));
		}
		
		if (name=="enemyswarmsmall") {
			walkSpeed = 0.2f;
			defaultState = ENEMYSWARMSMALL;
            hp = maxHP = 50 + 20 * GameUI.aiHPRatio;
			GameUI.setMidBoss(this,I2.Loc.ScriptLocalization.Get("THE SWARM"));
		}
		
		if (name=="enemygouki") {
			walkSpeed = 0.3f;
			defaultState = ENEMYGUKI;
            hp = maxHP = 25 + 30 * GameUI.aiHPRatio;
		}
		
		if (name=="bossgreatone") {
			// Makes objLink entries 2 to 4 fully transparent, so objLink needs at least five
			// entries.
			for (int i=2; i<=4; i++) {
				objLink[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
			}
			walkSpeed = 0.3f;
			defaultState = BOSSGREATONE;
		    introState = BOSSGREATONE+AI_INTRO;
            hp = maxHP = 100 + 150 * GameUI.aiHPRatio;
			weaponResistance = 0.4f;
			GameUI.setBoss(this,I2.Loc.ScriptLocalization.Get("THE GREAT ONE"));
		}
		
		if (name=="bossbehemoth") {
			walkSpeed = 0.3f;
			defaultState = BOSSBEHEMOTH;
            hp = maxHP = 400 + 600 * GameUI.bossHPRatio;
			weaponResistance = 0.4f;
		}
		

		// In a multiplayer game with more than one player, this replaces whatever rewardRatio any
		// name block set above.
		if (GameUI.isMulti && GameUI.getPlayerCount() > 1) {
			rewardRatio = 0.5f;
		}
		
		// Coins round up to the next multiple of 10. For example, hp 7 with ratio 0.5 gives 3.5 /
		// 10 = 0.35, which rounds up to 1, so coinCount is 10; hp 1.5 with ratio 1 also gives 10.
		coinCount = Mathf.CeilToInt(hp*rewardRatio/10) *10;
		
		// XP is taken before the random cut below, so an enemy that drops no coins still gives
		// full XP.
		xp = coinCount;
		
		// Enemies with 5 hp or less lose their coin drop whenever Common.Rnd(100, this) comes out
		// below 75.
		if (hp <= 5 && Common.Rnd(100,this)<75)
			coinCount = 0;
		
		// Adds this enemy's starting hp to the game-wide damage total.
		GameUI.damageTotal += hp;
		
		state = defaultState;
		
		// Only a positive introState replaces the default state. Enemies no block gave an intro
		// start directly in defaultState.
		if (introState > 0) {
			state = introState;
		}
		
		// The arguments are passed as (x, y), so the angle is measured from the +y axis. A forward
		// vector of (1, 0, 0) gives π/2.
		angle = Mathf.Atan2(transform.forward.x,transform.forward.y);
		spawnFrame = Common.FrameCount();
		
		
		// Only objects placed in the map, not spawned ones, and only those without an ID yet, get
		// a position-based ID.
		if (!isSpawn && objectID == string.Empty) {
			
			// Each axis is rounded to tenths. For example, (12.34, -5.06, 0) gives "e12.3_-5.1_0",
			// and rndID becomes round(7.2) = 7. Two enemies whose positions round to the same
			// tenths get the same ID.
			float x = Mathf.RoundToInt(transform.position.x *10)/10.0f;
			float y = Mathf.RoundToInt(transform.position.y *10)/10.0f;
			float z = Mathf.RoundToInt(transform.position.z *10)/10.0f;
			rndID = Mathf.RoundToInt(x+y+z);
			objectID = "e"+x+"_"+y+"_"+z;
			MapManager.addObjectID(objectID,this);	
		}
		
	}
}
