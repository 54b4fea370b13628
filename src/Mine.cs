/*
 * Tracks mines in a static grid keyed by position snapped to multiples of 5. Each cell holds at
 * most one mine, and a mine added to an occupied cell removes the previous one from the game.
 * Every call to addMine may also sweep the map, at most once per 30 frames, to remove mines left
 * behind the camera's left edge. Start sets a neutral team, damage and hp from the AI ratios, then
 * registers the mine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Mine : Enemy{
	public static int removeMineFrame = 0;

	/// <summary>
	/// Keys are "ix_iy" strings of the snapped grid coordinates.
	/// </summary>
	public static Hashtable mineMap = new Hashtable();

	public static void checkRemoveMines(){
		ArrayList rmList = new ArrayList();

		// Matches are collected first and removed afterwards, because changing a Hashtable while
		// enumerating it throws.
		foreach( DictionaryEntry entry in mineMap ){
			Mine enemy = entry.Value as Mine;
			if( enemy ){
				if( enemy.transform.position.x < MapManager.targetCamPos.x - MapManager.camRangeX ){
					rmList.Add( enemy );
				}
			}
		}
		for( int i=0; i<rmList.Count; i++ ){
			MapManager.removeObject( rmList[i] as Mine );
			Mine.removeMine( rmList[i] as Mine );
		}
	}

	public static void addMine( Mine mine ) {
		// Snaps to the nearest multiple of 5. For example, 12.4 gives 2.48, which rounds to 2 and
		// becomes 10, while 13 gives 2.6, which becomes 15.
		int ix = Mathf.RoundToInt( mine.transform.position.x / 5.0f ) * 5;
		int iy = Mathf.RoundToInt( mine.transform.position.y / 5.0f ) * 5;
		mine.pos.x = ix;
		mine.pos.y = iy;
		mine.transform.position = mine.pos;

		string key = ix + "_" + iy;
		Mine m = mineMap[key] as Mine;
		if( m && m != mine ){
			MapManager.removeObject( m );
		}
		if( mineMap.ContainsKey( key ) ){
			mineMap.Remove( key );
		}
		mineMap.Add( key, mine );

		if( Common.FrameCount() > removeMineFrame ){
			removeMineFrame = Common.FrameCount() + 30;
			checkRemoveMines();
		}
	}

	public static void removeMine( Mine mine ) {
		int ix = Mathf.RoundToInt( mine.transform.position.x / 5.0f ) * 5;
		int iy = Mathf.RoundToInt( mine.transform.position.y / 5.0f ) * 5;

		string key = ix + "_" + iy;
		if( mineMap.ContainsKey( key ) ){
			mineMap.Remove( key );
		}
	}

	public static Mine getMine( Vector3 pos ) {
		int ix = Mathf.RoundToInt( pos.x / 5.0f ) * 5;
		int iy = Mathf.RoundToInt( pos.y / 5.0f ) * 5;

		string key = ix + "_" + iy;

		// The Hashtable indexer yields null for a cell with no mine.
		return mineMap[key] as Mine;
	}

	// Use this for initialization
	public void Start () {
		if( GameUI.state == GameUI.ST_CHARSELECT ) return;
		if( fxDie == null ){
			fxDie = MapManager.GetInstance().fxList[0];
		}
		teamID = 3; // neutral
		rewardRatio = 1;

		initFlash();

		addMine( this );

		damage = baseDamage = 20 * GameUI.aiDamageRatio;
		hp  = 1.5f * GameUI.aiHPRatio;
		dieState = S_DIE;

		// enemymine1 skips the death routine and is made invulnerable for a very long time. Its hp
		// still counts toward damageTotal.
		if( name.StartsWith("enemymine1") ){
			dieState = 0; // dont run death routine
			invFrame = Common.FrameCount() + 99999;

			GameUI.damageTotal += hp;
		}
	}

}
