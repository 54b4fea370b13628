// Stand-in for the Photon network library and its server (a plain stand-in): no server is reachable
// here, so there is one local player, and what is sent is kept, in order, for anyone to read.
using System.Collections.Generic;

public class PhotonPlayer {
	public int ID;
}

public class RaiseEventOptions { }

public static class PhotonNetwork {
	public static string playerName = "";
	public static PhotonPlayer player = new PhotonPlayer { ID = 1 };

	/// <summary>Each event sent: its code, then its content.</summary>
	public static List<object[]> sent = new List<object[]>();

	public static bool RaiseEvent (byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options) {
		sent.Add(new object[] { eventCode, eventContent });
		return true;
	}
}
