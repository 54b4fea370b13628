using UnityEngine;

/// <summary>
/// Shared helpers: the frame count, random rolls, sounds, the local player's id, and what is sent
/// to the other players.
/// </summary>
public class Common : MonoBehaviour {
	public static byte EV_REMOVE = 1;
	public static byte EV_RESPAWN = 2;
	public static byte EV_ACTION = 3;

	// The one source of every roll. A test may replace it with a seeded one.
	public static System.Random random = new System.Random();

	static Common instance;

	void Awake () {
		instance = this;
	}

	public static Common GetInstance () { return instance; }

	public static int FrameCount () { return Time.frameCount; }

	/// <summary>An int in [0, max).</summary>
	public static int Rnd (int max) { return random.Next(max); }

	/// <summary>A float in [0, max).</summary>
	public static float Rnd (float max) { return (float)random.NextDouble() * max; }
	public static float Rnd (float max, GameObj obj) { return Rnd(max); }
	public static float RndReal (float max) { return Rnd(max); }

	/// <summary>Plays the named clip on this object's AudioSource.</summary>
	public static void PlayForcedSound (string name) {
		instance.GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>(name));
	}

	public static void PlayExplodeSound (string name) { PlayForcedSound(name); }

	public static string getMyPlayerID () { return "" + PhotonNetwork.player.ID; }

	public static float getDist3 (Vector3 a, Vector3 b) { return Vector3.Distance(a, b); }

	public void sendRemove (string objectID) {
		PhotonNetwork.RaiseEvent(EV_REMOVE, new object[] { objectID }, true, null);
	}

	public void sendRespawn (string targetID) {
		PhotonNetwork.RaiseEvent(EV_RESPAWN, new object[] { targetID }, true, null);
	}
}
