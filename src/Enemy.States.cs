/*
 * Runs each enemy's per-frame behaviour and its death. FixedUpdate updates pos and stateFrame,
 * checks the AI owner every 120 frames, then sends any state from 2000 to 3999 to doAI and S_DIE
 * to doDie. A state is a type id ending in 0 plus an AI_* offset, so state % 10 selects the
 * behaviour while the rest names the enemy type. On its first frame, doDie plays the explosion,
 * unlocks achievements for certain bosses, turns coinCount into coin pickups, spawns the death
 * effect and corpse, removes the enemy from the map and awards xp. The corpse direction relies on
 * FixedUpdate copying pos into oldPos at the end of every tick.
 */
using UnityEngine;

public partial class Enemy : GameObj {
	/// <summary>
	/// Behaviour offsets added to a type id. doAI compares them with state % 10, so every offset
	/// stays below 10.
	/// </summary>
	public static int AI_DIE = 1;
	public static int AI_INTRO = 2;
	public static int AI_IDLE = 3;

	public static int AI_ATTACK0 = 5;
	public static int AI_ATTACK1 = 6;
	public static int AI_ATTACK2 = 7;
	public static int AI_ATTACK3 = 8;
	public static int AI_ATTACK4 = 9;

	/// <summary>
	/// Type ids, each a multiple of 10 spaced at least 10 apart, so a type plus any AI_* offset
	/// never reaches the next id. FixedUpdate only dispatches states from 2000 to 3999.
	/// </summary>
	public static int ENEMYPLANE1 = 2000;
	public static int ENEMYPLANE2 = 2010;
	public static int ENEMYTROOPER = 2020;
	public static int ENEMYTRAILER = 2030;
	public static int ENEMYCHOPPER = 2040;
	public static int ENEMYTURRETBULLET = 2050;
	public static int ENEMYTURRET3WAY = 2060;
	public static int ENEMYTURRETLASER = 2070;
	public static int ENEMYTURRETRING = 2080;
	public static int ENEMYRING1 = 2090;
	public static int ENEMYRING2 = 2100;
	public static int BOSSCRUSHINATOR = 2110;
	public static int TURRETCRUSHINATOR = 2120;
	public static int ENEMYROCK1 = 2130;
	public static int ENEMYROCK2 = 2140;
	public static int ENEMYROCK3 = 2150;
	public static int ENEMYSPAWNER1 = 2160;

	public static int ENEMYMINERROBOT1 = 2170;
	public static int ENEMYMINERSHIP1 = 2180;
	public static int BOSSTERRIVORE  = 2190;
	public static int BOSSTERRIVOREPART	= 2210;
	public static int ENEMYTANK1 = 2220;
	public static int ENEMYBOMBER1 = 2230;
	public static int ENEMYTOWER1 = 2240;
	public static int ENEMYTURRETTOWER = 2250;
	public static int BOSSBLACKBIRD = 2260;
	public static int ENEMYBRAIN = 2280;
	public static int BOSSKOJORIUS = 2290;
	public static int BOSSKOJORIUSPART = 2300;
	public static int ENEMYSKYBREAKER = 2310;
	public static int ENEMYSKYBREAKERSUPER = 2320;
	public static int ENEMYCRUISER1 = 2330;
	public static int ENEMYHUNTER1 = 2340;
	public static int ENEMYHUNTERBLACK = 2350;
	public static int ENEMYPLANE3 = 2360;
	public static int ENEMYSKYBREAKERSPAWNER = 2370;
	public static int ENEMYSKYBREAKERBEAM = 2380;
	public static int BOSSHALCYON = 2390;
	public static int BOSSHALCYONSQUID = 2400;
	public static int BOSSHALCYONTURRET = 2410;
	public static int ENEMYSUPERSPAWNER = 2420;
	public static int ENEMYBIGWORM = 2450;
	public static int ENEMYSMALLWORM = 2470;
	public static int ENEMYINSECT1 = 2490;
	public static int BOSSPROTOHYDRA = 2510;

	public static int ENEMYSNAKE1 = 2530;
	public static int ENEMYSNAKE1PART = 2540;
	public static int ENEMYSNAKE1SPIN = 2550;
	public static int ENEMYBOULDER1 = 2560;
	public static int ENEMYBOULDER2 = 2570;
	public static int ENEMYWATCHER1 = 2580;
	public static int BOSSMALICE = 2600;
	public static int BOSSMALICEHELPER1 = 2620;
	public static int BOSSMALICEHELPER2 = 2630;
	public static int BOSSRECYCLER = 2650;
	public static int BOSSRECYCLERBOT = 2660;
	public static int BOSSRECYCLERTRASH = 2670;
	public static int BOSSRECYCLERTRAIN	= 2680;
	public static int ENEMYBUBBLE1 = 2700;
	public static int ENEMYBUBBLE2 = 2710;
	public static int ENEMYBUBBLE3 = 2720;
	public static int ENEMYBUBBLE4 = 2730;
	public static int ENEMYBABY = 2740;
	public static int ENEMYVULPRAWN = 2760;
	public static int ENEMYGUKI = 2780;
	public static int BOSSGREATONE = 2800;
	public static int BOSSGREATWORM = 2810;
	public static int BOSSGREATHELPER = 2820;
	public static int ENEMYWORMPURPLE = 2830;
	public static int ENEMYWORMPURPLEPART = 2840;
	public static int ENEMYWORMPURPLESPIN = 2850;
	public static int ENEMYSWARMBIG = 2860;
	public static int ENEMYSWARMSMALL = 2870;
	public static int BOSSBEHEMOTH = 2890;
	public static int BOSSBEHEMOTHPART = 2900;
	public static int BOSSBEHEMOTHSPAWNER = 2910;
	public static int BOSSBEHEMOTHTURRETSMALL = 2920;
	public static int BOSSBEHEMOTHTURRETLARGE = 2930;
	public static int BOSSBEHEMOTHTURRETMISSILE = 2940;
	public static int BOSSBEHEMOTHTHRUSTER = 2950;
	public static int BOSSBEHEMOTHMONSTER = 2960;
	public static int TURRETVERTICAL = 2970;
	public static int ENEMYROCKPILLAR = 2980;
	public static int ENEMYMISSILESILO = 2990;

	public static int STAGE11DOOR = 3000;
	public static int BOSSFORTRESS = 3010;
	public static int BOSSFORTRESSTURRET = 3020;
	public static int BOSSFORTRESSTURRETLARGE = 3030;
	public static int BOSSFORTRESSSPAWNER = 3040;
	public static int SPAWNEDINTRO = 3050;
	public static int ENEMYSUBMARINESTRAIGHT = 3060;
	public static int ENEMYSUBMARINEZIGZAG = 3070;
	public static int ENEMYSUBMARINEZIGZAG2 = 3080;
	public static int ENEMYMINEROBOT2 = 3090;
	public static int BOSSATOMICALL = 3100;
	public static int BOSSATOMICBOY = 3110;
	public static int STAGE13DEBRIS = 3120;
	public static int ENEMYSEWERBOT = 3130;
	public static int ENEMYSAI = 3140;
	public static int BOSSINVIDIOUS = 3150;
	public static int ENEMYCARGO = 3160;
	public static int ENEMYCRAWLER1 = 3170;
	public static int ENEMYWALKER1 = 3180;
	public static int ENEMYWALLTURRET1 = 3190;
	public static int BOSSTUMBLER = 3200;
	public static int BOSSTUMBLERBOT = 3210;
	public static int BOSSTUMBLERFAN = 3220;
	public static int ENEMYGHOST = 3230;
	public static int ENEMYSCORPION1 = 3240;
	public static int ENEMYGHOSTWALL = 3250;
	public static int BOSSSCHLURGLE = 3260;


	/// <summary>
	/// Coin value to drop on death. doDie uses it up while spawning pickups.
	/// </summary>
	int coinCount;
	/// <summary>
	/// Experience added to the local character when this enemy dies.
	/// </summary>
	float xp;

	public void doDie(){
		// Unit vector from the world origin to this enemy. It is applied with a negative sign
		// below, so the corpse body is pulled toward the origin every frame.
		Vector3 dirVec = Vector3.Normalize( transform.position );

		// One-shot death work runs on the frame stateFrame reaches 1.
		if( stateFrame == 1 ){

			string sndName = "explode" + (1+Common.Rnd(2));
			Common.PlayExplodeSound( sndName );

			if( name.Equals("bosscrushinator")){
				GameUI.unlockAchievement( "YOUR_ACHIEVEMENT_ID_CRUSHINATOR" );
			}
			if( name.Equals("bosshalcyon") ){
				GameUI.unlockAchievement( "YOUR_ACHIEVEMENT_ID_HALCYON" );
			}
			if( name.Equals("bossgreatone") ){
				GameUI.unlockAchievement( "YOUR_ACHIEVEMENT_ID_GREATONE" );
			}
			if( name.Equals("enemysuperskybreaker") ){
				GameUI.unlockAchievement( "YOUR_ACHIEVEMENT_ID_SUPERSKYBREAKER" );
			}
			if( name.Equals("bossfortress") ){
				GameUI.unlockAchievement( "YOUR_ACHIEVEMENT_ID_FORTRESS" );
			}
			if( name.Equals("bossschlurgle") ){
				GameUI.unlockAchievement( "YOUR_ACHIEVEMENT_ID_SCHLURGLE" );
			}

			// A boss hands its coins to GameUI.bossCoinCount with a bonus of 200. Because
			// coinCount is then zero, none of the loops below spawn anything for a boss.
			if( isBoss ){
				GameUI.bossCoinCount = 200 + coinCount;
				coinCount = 0;
			}

			// Coins are split from the largest denomination down. For example, 730 spawns one
			// spawnList[7] pickup (730→480), then three spawnList[6] (→180), then six spawnList[5]
			// (→30), then three spawnList[0] (i = 0, 10, 20).
			if( coinCount > 500 ){
				while( coinCount > 500 ){
					GameObject obj = MapManager.Inst( MapManager.GetInstance().spawnList[7], transform.position + coinPos, Quaternion.identity );
					// Each pickup is scattered around coinPos by random x and y offsets scaled by
					// scale, plus a small random depth offset, and given a random starting angle.
					obj.transform.position += Vector3.right * scale * ( -3 + Common.Rnd( 6.0f ) );
					obj.transform.position += Vector3.up * scale * ( -3 + Common.Rnd( 6.0f ) );
					obj.transform.parent = MapManager.rootRoom.transform;
					obj.transform.position += Vector3.forward * ( -0.5f + Common.Rnd( 1.0f ) );
					obj.GetComponent<Pickup>().angle = Common.Rnd( 6.0f );
					coinCount-= 250;
				}
			}

			if( coinCount > 200 ){
				while( coinCount > 200 ){
					GameObject obj = MapManager.Inst( MapManager.GetInstance().spawnList[6], transform.position + coinPos, Quaternion.identity );
					obj.transform.position += Vector3.right * scale * ( -3 + Common.Rnd( 6.0f ) );
					obj.transform.position += Vector3.up * scale * ( -3 + Common.Rnd( 6.0f ) );
					obj.transform.parent = MapManager.rootRoom.transform;
					obj.transform.position += Vector3.forward * ( -0.5f + Common.Rnd( 1.0f ) );
					obj.GetComponent<Pickup>().angle = Common.Rnd( 6.0f );
					coinCount-= 100;
				}
			}

			if( coinCount > 50 ){
				while( coinCount > 50 ){
					GameObject obj = MapManager.Inst( MapManager.GetInstance().spawnList[5], transform.position + coinPos, Quaternion.identity );
					obj.transform.position += Vector3.right * scale * ( -3 + Common.Rnd( 6.0f ) );
					obj.transform.position += Vector3.up * scale * ( -3 + Common.Rnd( 6.0f ) );
					obj.transform.parent = MapManager.rootRoom.transform;
					obj.transform.position += Vector3.forward * ( -0.5f + Common.Rnd( 1.0f ) );
					obj.GetComponent<Pickup>().angle = Common.Rnd( 6.0f );
					coinCount-= 25;
				}
			}

			// Whatever remains at or below 50 is dropped at one spawnList[0] pickup per started
			// 10. A remainder of 30 gives three, and 0 gives none.
			for( int i=0; i<coinCount; i+=10 ){
				GameObject obj = MapManager.Inst( MapManager.GetInstance().spawnList[0], transform.position + coinPos, Quaternion.identity );
				obj.transform.position += Vector3.right * scale * ( -3 + Common.Rnd( 6.0f ) );
				obj.transform.position += Vector3.up * scale * ( -3 + Common.Rnd( 6.0f ) );
				obj.transform.parent = MapManager.rootRoom.transform;
				obj.transform.position += Vector3.forward * ( -0.5f + Common.Rnd( 1.0f ) );
				obj.GetComponent<Pickup>().angle = Common.Rnd( 6.0f );
			}

			if( fxDie != null) {
				GameObject obj = MapManager.Inst( fxDie, transform.position, transform.rotation);
				obj.transform.SetParent( MapManager.rootRoom.transform );
			}


			if( objDie != null ){
				bool skipCorpse = false;
				if( objDie.GetComponent<Corpse>() ){
					// A corpse is skipped only when objDie carries a Corpse, the quality level is
					// 0 or lower, the enemy is not a boss, and maxHP is 30 or less.
					if( GameUI.qualityLevel <= 0 && !isBoss && maxHP <= 30 ){
						skipCorpse = true;
					}
				}
				if( !skipCorpse ){
					objCorpse = Instantiate( objDie, transform.position, transform.rotation )as GameObject;
					objCorpse.transform.SetParent( transform.parent );

					if( objCorpse.GetComponent<Corpse>() ){
						// Pushes the corpse along the last frame's movement. If the enemy did not
						// move, Unity's Normalize returns a zero vector.
						objCorpse.GetComponent<Corpse>().hurtDir = Vector3.Normalize( pos - oldPos );
					}
				}
			}

			// Removal from the map comes before the xp award. Both happen only on this one-shot
			// frame.
			MapManager.removeObject( this );
			GameUI.addXPChar( GameUI.myCharID, xp );
		}
		// The die sound plays four frames later, and only when the enemy came from a different,
		// positive state.
		if( stateFrame == 5 && prevState!=state && prevState > 0 ){
			Common.PlayForcedSound( dieSound );
		}

		if( rigidbody ){
			rigidbody.velocity += dirVec * -0.3f;
		}
		// After 300 frames in the death state the object returns to state 0.
		if( stateFrame > 300 ){
			setState(0);
		}
	}

	/// <summary>
	/// Runs every physics frame for the type states. The state is the type id (ending in 0) plus an
	/// AI_* offset: AI_DIE runs the common death. Any other moves walkSpeed along the facing angle,
	/// and the intro gives way to the default state once the camera target is within camRangeX.
	/// </summary>
	void doAI(){
		// Any type's AI_DIE state uses the shared death routine, so no walking happens during it.
		if( state % 10 == AI_DIE ){
			doDie();
			return;
		}
		pos.x += Mathf.Sin( angle ) * walkSpeed;
		pos.y += Mathf.Cos( angle ) * walkSpeed;
		transform.position = pos;
		if( state == introState && Mathf.Abs( pos.x - MapManager.targetCamPos.x ) < MapManager.camRangeX ){
			setState( defaultState );
		}
	}

	void FixedUpdate() {
		// The hit flash is advanced only while flashFrame is above 0.
		if( flashFrame > 0 ){
			updateFlash();
		}
		pos = transform.position;
		// euler is captured only during the first two frames of a state, which fixes a baseline
		// for later rotation.
		if( stateFrame <= 2 )
			euler = transform.eulerAngles;
		// stateFrame is incremented before dispatch, so the first dispatched frame sees at least
		// 1. doDie's one-shot block depends on this.
		stateFrame++;

		if( isAI ){
			// Every 120 frames after spawn, an AI enemy whose ownerID is null or no longer maps to
			// a live object is reassigned to the local player. Unity's null check also treats
			// destroyed objects as missing.
			if((Common.FrameCount() - spawnFrame) % 120 == 0 ){
				GameObj targetObj = null;
				if( ownerID != null ){
					targetObj = MapManager.objectMap[ ownerID ] as GameObj;
				}
				if( !targetObj ){
					ownerID = Common.getMyPlayerID();
				}
			}
		}

		if( stateFrame > 0) {
			if( state >= ENEMYPLANE1 && state <= (ENEMYPLANE1+1999) ) {
				doAI();
			}else if( state == S_DIE ){
				doDie();
			}
		}

		// Shifts the position history. oldPos then holds this frame's pos, which doDie uses to
		// compute pos - oldPos.
		oldPos2 = oldPos;
		oldPos  = pos;
	}
}
