using UnityEngine;
using System.Collections;

/// <summary>
/// The level: its prefab lists (set by the scene), the camera target, and every object in play by
/// its id.
/// </summary>
public class MapManager : MonoBehaviour {
	public GameObject[] spawnList, fxList, weaponList;

	public static GameObject rootRoom;
	public static Vector3 targetCamPos, scrollVel;
	public static float camRangeX;
	public static Hashtable objectMap = new Hashtable();

	static MapManager instance;

	void Awake () {
		instance = this;
	}

	public static MapManager GetInstance () { return instance; }

	/// <summary>A spawned copy of the prefab. It keeps the prefab's own name, which the scripts test.</summary>
	public static GameObject Inst (GameObject prefab, Vector3 pos, Quaternion rot) {
		GameObject obj = Instantiate(prefab, pos, rot) as GameObject;
		obj.name = prefab.name;
		GameObj gameObj = obj.GetComponent<GameObj>();
		if (gameObj)
			gameObj.isSpawn = true;
		return obj;
	}

	public static void addObjectID (string id, GameObj obj) {
		objectMap[id] = obj;
	}

	/// <summary>Takes the object out of play: out of objectMap and bossList, and destroyed.</summary>
	public static void removeObject (GameObj obj) {
		if (objectMap[obj.objectID] == obj)
			objectMap.Remove(obj.objectID);
		GameUI.bossList.Remove(obj);
		Destroy(obj.gameObject);
	}

	/// <summary>A new player object with that id and name, at full health, in objectMap.</summary>
	public static GameObj spawnPlayer (string id, string nickName, int skin, int rank, string country, int rating) {
		GameObject obj = new GameObject("player" + id);
		obj.AddComponent<SphereCollider>();
		Player player = obj.AddComponent<Player>();
		player.objectID = id;
		player.nickName = nickName;
		player.hp = player.maxHP = 100;
		addObjectID(id, player);
		return player;
	}

	void FixedUpdate () {
		targetCamPos += scrollVel;
	}
}
