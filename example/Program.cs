using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: builds the scene, places the objects named on the command line ("name" or
/// "name@x,y"), runs 1800 frames with the player's contacts, and prints what happened.
/// </summary>
public static class Program {
	static readonly string[] defaultObjects = { "bossschlurgle@40,0", "enemyplane1@20,0", "itemcoin10@3,0", "itemheart@4,0", "itempowup@2,1", "enemymine1@7.4,2.6", "itemrespawn@10,0" };

	public static void Main (string[] args) {
		Scene.Build();
		foreach (string spec in args.Length > 0 ? args : defaultObjects)
			Scene.Place(spec);
		Scene.Frame();
		PrintObjects();
		// The count starts at 1 because the frame above is the first, so 1800 frames run in all.
		for (int i=1; i<1800; i++)
			Scene.Frame();
		PrintObjects();

		Player player = Player.GetMyPlayer();
		Console.WriteLine("coins " + GameUI.myCoin + " (collected " + GameUI.coinCollectCount + "), power level " + GameUI.powerLv + ", hp restored " + GameUI.hpTotal);
		Console.WriteLine("player " + player.name + " hp " + player.hp + "/" + player.maxHP + " at " + player.transform.position + ", invulnerable to frame " + player.invFrame);
		Console.WriteLine("stage clear: " + (GameUI.state == GameUI.ST_STAGECLEAR) + ", damage total " + GameUI.damageTotal + ", bosses " + GameUI.bossList.Count);
		foreach (KeyValuePair<int, float> xp in GameUI.charXP)
			Console.WriteLine("XP of character " + xp.Key + ": " + xp.Value);
		foreach (string id in GameUI.achievements)
			Console.WriteLine("achievement unlocked: " + id);
		foreach (KeyValuePair<string, int> steps in GameUI.achievementSteps)
			Console.WriteLine("achievement " + steps.Key + ": " + steps.Value + " steps");
		Console.WriteLine("played: " + string.Join(", ", Common.GetInstance().GetComponent<AudioSource>().played));
		// Each entry holds the event code, then its content. Every shown sender passes an
		// object[], which the cast relies on.
		foreach (object[] sent in PhotonNetwork.sent)
			Console.WriteLine("sent: event " + sent[0] + " " + string.Join(" ", (object[])sent[1]));
	}

	static void PrintObjects () {
		Console.WriteLine("frame " + Time.frameCount + ", camera target at " + MapManager.targetCamPos + ":");
		// This skips destroyed objects and the prefabs under the inactive "prefabs" object.
		foreach (GameObj obj in UnityEngine.Object.FindObjectsOfType<GameObj>())
			Console.WriteLine("  " + obj.name + (obj.nickName != null ? " \"" + obj.nickName + "\"" : "") + " state " + obj.state + " hp " + obj.hp + " at " + obj.transform.position + (obj.objectID != "" ? " id " + obj.objectID : ""));
	}
}
