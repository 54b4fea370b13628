/*
 * Collectible items whose kind comes from how the GameObject name ends: coins, power-ups, hearts,
 * revival markers and clear triggers. FixedUpdate moves each pickup according to its state.
 * ST_CLEAR explodes and removes it, ST_RESPAWN drifts as a revival marker, ST_BOSSCOIN bursts
 * outward and slows, ST_REMOVE announces removal, and all other states bob in a circle. In every
 * state the pickup is drawn toward the nearby local player. OnTriggerEnter applies the effect only
 * for the local player once invFrame has passed, then removes or restates the pickup.
 */
using UnityEngine;

public class Pickup : GameObj {
	public static int ST_POWUP = 2001;
	public static int ST_RESPAWN = 2002;
	public static int ST_BOSSCOIN = 2003;
	public static int ST_REMOVE = 2004;
	public static int ST_CLEAR = 2005;

	/// <summary>
	/// Attraction radius, scaled by camBound's y scale. A value of 0 or less turns attraction off.
	/// </summary>
	float suckRange = 6;

	public Pickup () {
	}

	public void Start (){
		angle = Common.Rnd( 6 );

		// Pickups created more than 5 units behind the camera target are destroyed before
		// base.Start runs.
		if( transform.position.x < MapManager.targetCamPos.x - 5 ){
			Destroy( gameObject );
			return;
		}

		base.Start ();

		// In multiplayer, power-ups and hearts each have a 20% chance of never appearing.
		if( name.EndsWith("powup") && GameUI.isMulti && Common.RndReal(100) < 20 ){
			Destroy( gameObject );
			return;
		}
		if( name.EndsWith("heart") && GameUI.isMulti && Common.RndReal(100) < 20 ){
			Destroy( gameObject );
			return;
		}

		transform.eulerAngles = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;

		if( GameUI.camBound ){
			pos = transform.position;
			pos.z = GameUI.camBound.transform.position.z;
			transform.position = pos;
		}
		if( name.EndsWith("powup") ){
			spin.x = -3;
		}

		// With camBound set, coins get its y scale. A y scale of 2 makes them 2× larger.
		if( name.StartsWith("itemcoin") ){
			isRecyclable = true;
			objectID = "coin";
			if( GameUI.camBound ){
				transform.localScale *= GameUI.camBound.transform.localScale.y;
			}
		}

		startScale = transform.localScale;

		if( name.EndsWith("respawn") ){
			state = ST_RESPAWN;
		}

		// Placed pickups get a position-derived id rounded to 0.1. For example, (12.34, 5.06)
		// gives "p12.3_5.1", and rndID becomes round(17.4) = 17.
		if( !isSpawn && objectID == string.Empty ){
			float pixelX = Mathf.RoundToInt( transform.position.x * 10 ) / 10.0f;
			float pixelY = Mathf.RoundToInt( transform.position.y * 10 ) / 10.0f;

			rndID = Mathf.RoundToInt( pixelX + pixelY );
			objectID = "p" + pixelX + "_" + pixelY;
			MapManager.addObjectID( objectID, this );
		}
	}

	void doRespawn() {
		// The old object for targetID is removed on every client. Only the owning client spawns a
		// new player at the camera target, with 60 frames of invulnerability.
		GameObj targObj = MapManager.objectMap[targetID] as GameObj;
		if( targObj ){
			MapManager.removeObject( targObj );
		}
		if( Common.getMyPlayerID() == targetID ){
			GameUI.objUI.transform.Find("txtLarge").gameObject.SetActive( false );
			GameObj player = MapManager.spawnPlayer( Common.getMyPlayerID(), PhotonNetwork.playerName, GameUI.mySkinID, GameUI.myRank, GameUI.myCountry, GameUI.myRating  );
			player.transform.position = player.pos = MapManager.targetCamPos;
			player.invFrame = Common.FrameCount() + 60;
			GameUI.sendSpawnFrame = 361;
		}
	}

	void FixedUpdate(){
		stateFrame++;
		angle += 0.02f;

		float sizeR = 1;
		if( GameUI.camBound ){
			sizeR = GameUI.camBound.transform.localScale.y;
		}

		pos = transform.position;

		if( ST_CLEAR == state ){
			Common.PlayForcedSound("pickupexplosion");
			GameObject expObj = Instantiate( MapManager.GetInstance().weaponList[25], transform.position, Quaternion.identity ) as GameObject ;
			expObj.transform.parent = MapManager.rootRoom.transform;
			MapManager.removeObject( this );
		}else if( ST_RESPAWN == state ){
			if( 1 == stateFrame ){
				if( targetID == Common.getMyPlayerID() ){
					GameUI.objUI.transform.Find("txtLarge").gameObject.SetActive( true );
					GameUI.objUI.transform.Find("txtLarge").GetComponent<UnityEngine.UI.Text>().text = I2.Loc.ScriptLocalization.Get("AWAITING REVIVAL");
				}

				transform.Find("txtName").GetComponent<TextMesh>().text = nickName;
			}
			// The marker holds for 1200 frames during a boss fight, otherwise 780. It then drifts
			// left 0.1 per frame until it passes camRangeX + 5 behind the camera, when the target
			// respawns.
			int respawnWait = GameUI.bossList.Count > 0 ? 1200 : 780;
			if( stateFrame > respawnWait ){
				pos.x -= 0.1f;
			}
			pos.z = MapManager.targetCamPos.z;
			pos.y += Mathf.Cos( angle ) * 0.1f * sizeR;
			pos += MapManager.scrollVel;
			if( pos.x < MapManager.targetCamPos.x - ( MapManager.camRangeX + 5) ){
				pos.x = MapManager.targetCamPos.x + MapManager.camRangeX + 10;
				doRespawn ();
				Destroy( gameObject );
				return;
			}
			// Clearing the stage revives the waiting player at once.
			if( GameUI.state == GameUI.ST_STAGECLEAR ){
				doRespawn ();
				Destroy( gameObject );
				return;
			}
		}else if( state == ST_BOSSCOIN ){
			if( stateFrame == 1 ){
				// The burst velocity is scaled by camBound's scale. The collider stays off until
				// invFrame, 40 frames later.
				vel.x = -0.4f + Common.Rnd( 0.8f );
				vel.y = -0.2f + Common.Rnd( 0.6f );
				if( GameUI.camBound ){
					vel.x *= GameUI.camBound.transform.localScale.x;
					vel.y *= GameUI.camBound.transform.localScale.y;
				}
				invFrame = Common.FrameCount() + 40;
				GetComponent<SphereCollider>().enabled = false;
			}
			pos += vel + MapManager.scrollVel;
			// Damping of 0.98 per frame, with a downward pull of 0.002 per frame added after frame
			// 90.
			vel.x *= 0.98f;
			vel.y *= 0.98f;
			if( stateFrame > 90 ){
				vel.y -= 0.002f;
			}
			// The collider is re-enabled only on the exact frame after invFrame.
			if( Common.FrameCount() == (invFrame + 1) ){
				GetComponent<SphereCollider>().enabled = true;
			}
			// Boss coins are clamped inside the camera's horizontal range.
			if( pos.x < MapManager.targetCamPos.x - MapManager.camRangeX ){
				pos.x = MapManager.targetCamPos.x - MapManager.camRangeX;
			}
			if( pos.x > MapManager.targetCamPos.x + MapManager.camRangeX ){
				pos.x = MapManager.targetCamPos.x + MapManager.camRangeX;
			}
		}else if( state == ST_REMOVE ){
			// Removal is announced and the object destroyed once stateFrame reaches 4.
			if( stateFrame >= 4 ){
				Common.GetInstance().sendRemove( objectID );
				Destroy( gameObject );
			}
		}else{
			// Circular drift. With angle rising by 0.02 per frame, one loop takes about 314
			// frames.
			pos.x += Mathf.Sin( angle ) * 0.05f * sizeR;
			pos.y += Mathf.Cos( angle ) * 0.05f * sizeR;

			if( Mathf.Abs( pos.x - MapManager.targetCamPos.x ) < MapManager.camRangeX ){
				pos += MapManager.scrollVel * 0.3f;
			}
		}

		transform.position = pos;
		transform.eulerAngles = euler = euler + spin;

		// The scale pulses by ±6% with a period of about 31 frames.
		transform.localScale = startScale * ( 1 + Mathf.Sin( stateFrame*0.2f ) * 0.06f );

		Player player = Player.GetMyPlayer();
		// Pulls the pickup 0.5 × sizeR per frame toward the local player once invFrame has passed.
		if( suckRange > 0 && player && Common.getDist3( player.pos, pos ) < suckRange * sizeR && Common.FrameCount() > invFrame ){
			Vector3 toVec = Vector3.Normalize( player.pos - pos );
			pos += toVec * 0.5f * sizeR;
			transform.position = pos;
		}
	}

	public void OnTriggerEnter( Collider col ){
		Player aPlayer = col.gameObject.GetComponentInParent<Player>();
		if( aPlayer && aPlayer == Player.GetMyPlayer() && Common.FrameCount() >  invFrame ){
			if( name.EndsWith("powup") ){
				int maxPowLv = 5;
				// At power level 5, a power-up gives 50 coins instead. Otherwise the level rises
				// by one, with a distinct sound at levels 2 and 5.
				if( GameUI.powerLv >= maxPowLv ){
					GameUI.myCoin += 50;
					Common.PlayForcedSound("pickupcoin" + (1+Common.Rnd(2)));
				}else{
					aPlayer.powLv = ++GameUI.powerLv ;
					if( GameUI.powerLv == 2 || GameUI.powerLv==5 ){
						Common.PlayForcedSound("poweruppet");
					}else{
						Common.PlayForcedSound("powerupweapon");
					}
					aPlayer.setPowLv( aPlayer.powLv );
				}
				Destroy( gameObject );
				return;
			}

			// Coin kinds fall through to the shared removal at the end.
			if( name.EndsWith("coin10") ){
				GameUI.myCoin+=10;
				GameUI.coinCollectCount += 10;
				Common.PlayForcedSound("pickupcoin" + (1+Common.Rnd(2)));
			}
			if( name.EndsWith("coin25") ){
				GameUI.myCoin+=25;
				GameUI.coinCollectCount += 25;
				Common.PlayForcedSound("pickupcoin" + (1+Common.Rnd(2)));
			}
			if( name.EndsWith("coin100") ){
				GameUI.myCoin+=100;
				GameUI.coinCollectCount += 100;
				Common.PlayForcedSound("pickupcoin" + (1+Common.Rnd(2)));
			}
			if( name.EndsWith("coin250") ){
				GameUI.myCoin+=250;
				GameUI.coinCollectCount += 250;
				Common.PlayForcedSound("pickupcoin" + (1+Common.Rnd(2)));
			}
			if( name.EndsWith("respawn") ){
				Common.PlayForcedSound("pickuprespawn");

				Common.GetInstance().sendRespawn( targetID );
				// The marker switches to ST_REMOVE and blocks further triggers for 600 frames.
				setState( ST_REMOVE );
				invFrame = Common.FrameCount() + 600 ;
				GameUI.incrementAchievement("YOUR_ACHIEVEMENT_ID_REVIVE", 1 );
				return;
			}
			if( name.EndsWith("heart") ){
				Common.PlayForcedSound("pickuphealth");
				if( aPlayer ){
					float orgHP = aPlayer.hp;
					// Heals 20 plus 20% of maxHP, capped at maxHP, and hpTotal records only the
					// real gain. For example, 70 of 100 becomes 110, is capped to 100, and records
					// 30.
					aPlayer.hp += 20 + aPlayer.maxHP * 0.2f;
					if( aPlayer.hp > aPlayer.maxHP ){
						aPlayer.hp = aPlayer.maxHP;
					}
					GameUI.hpTotal += aPlayer.hp - orgHP;
				}
				Destroy( gameObject );
				return;
			}
			if( name.EndsWith("heartsmall") ){
				Common.PlayForcedSound("pickuphealth");
				if( aPlayer ){
					// A small heart heals 10 plus 10% of maxHP, capped at maxHP. It is not added
					// to hpTotal and falls through to removal.
					aPlayer.hp += 10 + aPlayer.maxHP * 0.1f;
					if( aPlayer.hp > aPlayer.maxHP ){
						aPlayer.hp = aPlayer.maxHP;
					}
				}
			}
			if( name.EndsWith("clear") ){
				// The explosion happens in the next FixedUpdate through ST_CLEAR.
				setState( ST_CLEAR );
				sendAction();
				return;
			}

			// Reached by coins and small hearts: removal is sent out, and the pickup is then
			// removed locally.
			Common.GetInstance().sendRemove( objectID );
			MapManager.removeObject( this );
		}
	}
}
