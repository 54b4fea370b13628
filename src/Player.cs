using UnityEngine;

public class Player : GameObj {
	public int powLv;

	/// <summary>The local player's object, or null while it has none.</summary>
	public static Player GetMyPlayer () {
		return MapManager.objectMap[Common.getMyPlayerID()] as Player;
	}

	public void setPowLv (int lv) {
		powLv = lv;
	}
}
