using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part, for the start and the tests: a fresh play session, the scene the engine would
/// load (blank placeholders), the objects placed in it, and the player's trigger contacts.
/// </summary>
public static class Scene {
	static GameObject prefabs;
	static HashSet<Pickup> touching;
	static Dictionary<FieldInfo, object> firstValues;

	public static void Build () {
		Reload();
		GameObject common = new GameObject("common");
		common.AddComponent<AudioSource>();
		common.AddComponent<Common>();

		// Prefabs are assets, not in play: they sit under an inactive object, and their clones are active.
		prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		MapManager map = new GameObject("mapmanager").AddComponent<MapManager>();
		map.spawnList = new GameObject[8];
		map.spawnList[0] = Prefab(Item("itemcoin10"));
		map.spawnList[5] = Prefab(Item("itemcoin25"));
		map.spawnList[6] = Prefab(Item("itemcoin100"));
		map.spawnList[7] = Prefab(Item("itemcoin250"));
		map.fxList = new GameObject[] { Prefab(new GameObject("fxexplode")) };
		map.weaponList = new GameObject[26];
		map.weaponList[25] = Prefab(new GameObject("weaponexplode"));
		MapManager.rootRoom = new GameObject("room");
		MapManager.camRangeX = 30;
		MapManager.scrollVel = Vector3.right * 0.1f;

		new GameObject("gameui").AddComponent<GameUI>();
		GameUI.objUI = new GameObject("ui");
		GameObject txtLarge = new GameObject("txtLarge");
		txtLarge.AddComponent<UnityEngine.UI.Text>();
		txtLarge.transform.SetParent(GameUI.objUI.transform);
		GameUI.camBound = new GameObject("cambound");

		PhotonNetwork.playerName = "pilot";
		MapManager.spawnPlayer(Common.getMyPlayerID(), PhotonNetwork.playerName, GameUI.mySkinID, GameUI.myRank, GameUI.myCountry, GameUI.myRating);
	}

	/// <summary>
	/// Places "name" or "name@x,y": a name starting "item" is a pickup (a respawn marker is the
	/// local player's), "enemymine..." a Mine, any other an Enemy.
	/// </summary>
	public static GameObject Place (string spec) {
		string[] parts = spec.Split('@');
		GameObject obj;
		if (parts[0].StartsWith("item")) {
			obj = Item(parts[0]);
			if (parts[0].EndsWith("respawn")) {
				GameObject txtName = new GameObject("txtName");
				txtName.AddComponent<TextMesh>();
				txtName.transform.SetParent(obj.transform);
				obj.GetComponent<Pickup>().targetID = Common.getMyPlayerID();
				obj.GetComponent<Pickup>().nickName = PhotonNetwork.playerName;
			}
		}
		else {
			obj = new GameObject(parts[0]);
			obj.AddComponent<SpriteRenderer>();
			obj.AddComponent<BoxCollider>();
			if (parts[0].StartsWith("enemymine"))
				obj.AddComponent<Mine>();
			else
				obj.AddComponent<Enemy>();
		}
		if (parts.Length > 1) {
			string[] xy = parts[1].Split(',');
			obj.transform.position = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
		}
		return obj;
	}

	/// <summary>
	/// One frame of the engine's loop, then the trigger contacts: a pickup whose collider is on
	/// gets OnTriggerEnter with the local player's collider when it comes within 1 of the player.
	/// </summary>
	public static void Frame () {
		Engine.RunFrame();
		Player player = Player.GetMyPlayer();
		foreach (Pickup pickup in Object.FindObjectsOfType<Pickup>()) {
			bool inside = player && pickup.GetComponent<SphereCollider>().enabled && Common.getDist3(pickup.transform.position, player.transform.position) < 1;
			if (!inside)
				touching.Remove(pickup);
			else if (touching.Add(pickup))
				pickup.OnTriggerEnter(player.GetComponent<Collider>());
		}
	}

	static GameObject Item (string name) {
		GameObject obj = new GameObject(name);
		obj.AddComponent<Rigidbody>();
		obj.AddComponent<SphereCollider>();
		obj.AddComponent<Pickup>();
		return obj;
	}

	static GameObject Prefab (GameObject obj) {
		obj.transform.SetParent(prefabs.transform);
		return obj;
	}

	/// <summary>
	/// Starts clean, as the engine does on entering play: every static of the game and of the
	/// stand-ins back to the value it had before the first scene, each collection empty again.
	/// </summary>
	static void Reload () {
		touching = new HashSet<Pickup>();
		if (firstValues == null) {
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Assembly assembly in new[] { typeof(GameObj).Assembly, typeof(GameObject).Assembly })
				foreach (System.Type type in assembly.GetTypes())
					if (!type.ContainsGenericParameters)
						foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!field.IsLiteral && !field.IsInitOnly)
								firstValues[field] = field.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> first in firstValues)
			first.Key.SetValue(null, first.Value is ICollection ? System.Activator.CreateInstance(first.Value.GetType()) : first.Value);
	}
}
