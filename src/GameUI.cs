using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's screen state and everything counted over a game: ratios, coins, bosses, XP and
/// achievements (kept here: there is no achievement service).
/// </summary>
public class GameUI : MonoBehaviour {
	public static int ST_CHARSELECT = 1;
	public static int ST_STAGECLEAR = 2;
	public static int state = 0;

	// The comments in Enemy count with every ratio at 1.
	public static float aiHPRatio = 1, aiDamageRatio = 1, bossHPRatio = 1;
	public static int difficulty, mapID, qualityLevel, powerLv, myCoin, coinCollectCount, bossCoinCount;
	public static int myCharID, mySkinID, myRank, myRating, sendSpawnFrame;
	public static string myCountry;
	public static float damageTotal, hpTotal;
	public static bool isMulti;
	public static GameObject camBound, objUI;
	public static ArrayList bossList = new ArrayList();

	public static List<string> achievements = new List<string>();
	public static Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
	public static Dictionary<int, float> charXP = new Dictionary<int, float>();

	/// <summary>A boss: listed, and its title becomes its shown name.</summary>
	public static void setBoss (GameObj enemy, string title) {
		enemy.isBoss = true;
		setMidBoss(enemy, title);
	}

	public static void setMidBoss (GameObj enemy, string title) {
		bossList.Add(enemy);
		enemy.nickName = title;
	}

	public static int getPlayerCount () {
		int count = 0;
		foreach (object obj in MapManager.objectMap.Values)
			if (obj is Player)
				count++;
		return count;
	}

	public static void unlockAchievement (string id) {
		if (!achievements.Contains(id))
			achievements.Add(id);
	}

	public static void incrementAchievement (string id, int steps) {
		int done;
		achievementSteps.TryGetValue(id, out done);
		achievementSteps[id] = done + steps;
	}

	public static void addXPChar (int charID, float xp) {
		float had;
		charXP.TryGetValue(charID, out had);
		charXP[charID] = had + xp;
	}

	/// <summary>
	/// A dead boss leaves its coins in bossCoinCount: the stage is clear, and one spawnList[0] coin
	/// per started 10 bursts out at the camera target.
	/// </summary>
	void FixedUpdate () {
		if (bossCoinCount > 0) {
			state = ST_STAGECLEAR;
			for (int i=0; i<bossCoinCount; i+=10) {
				GameObject obj = MapManager.Inst(MapManager.GetInstance().spawnList[0], MapManager.targetCamPos, Quaternion.identity);
				obj.GetComponent<Pickup>().state = Pickup.ST_BOSSCOIN;
			}
			bossCoinCount = 0;
		}
	}
}
