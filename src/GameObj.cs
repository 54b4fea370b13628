using UnityEngine;
using System.Collections;

/// <summary>
/// Base of everything in play (Enemy, Pickup, Player): the state machine, position and stats the
/// scripts share, the hit flash and the object's network action.
/// </summary>
public class GameObj : MonoBehaviour {
	// Outside the enemy type range 2000–3999, so FixedUpdate runs doDie for it.
	public static int S_DIE = 10;

	public int state, prevState, stateFrame, defaultState, introState, dieState, teamID;
	public int invFrame, invFrameHurt, flashFrame, spawnFrame, phaseFrame, spawnID, rndID;
	public Vector3 pos, oldPos, oldPos2, euler, spin, vel, spawnPos, coinPos, startScale;
	public float angle, scale, hp, maxHP, damage, baseDamage, walkSpeed, defaultWalkSpeed;
	public float rewardRatio, weaponResistance, removeRangeX;
	public bool isBoss, isAI, isSpawn, isTargetable = true, isRecyclable;
	// Enemy and Pickup give an id only while this is still empty.
	public string objectID = "";
	public string ownerID, targetID, nickName, dieSound, hitSound;
	public GameObject fxDie, objDie, objCorpse;
	public GameObject[] objLink;
	public GameObj objParent;
	public GameObj[] objPet;
	public ArrayList valList;
	public Rigidbody rigidbody;

	SpriteRenderer[] flashSprites;
	Color[] flashColors;

	public void Start () {
		pos = spawnPos = transform.position;
		euler = transform.eulerAngles;
		scale = transform.localScale.x;
	}

	public void setState (int s) {
		prevState = state;
		state = s;
		stateFrame = 0;
	}

	/// <summary>Keeps the sprites' own colours for updateFlash to restore.</summary>
	public void initFlash () {
		flashSprites = GetComponentsInChildren<SpriteRenderer>();
		flashColors = new Color[flashSprites.Length];
		for (int i=0; i<flashSprites.Length; i++)
			flashColors[i] = flashSprites[i].color;
	}

	/// <summary>Counts flashFrame down: the sprites show the hit flash, and their own colours at 0.</summary>
	public void updateFlash () {
		flashFrame--;
		for (int i=0; i<flashSprites.Length; i++)
			flashSprites[i].color = flashFrame > 0 ? new Color(1, 0, 0, 1) : flashColors[i];
	}

	/// <summary>Sends this object's id and state to the other players.</summary>
	public void sendAction () {
		PhotonNetwork.RaiseEvent(Common.EV_ACTION, new object[] { objectID, state }, true, null);
	}
}
