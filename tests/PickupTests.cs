/*
 * Tests Pickup spawning, floating motion, collection effects, network remove events and player
 * revival markers. Touch simulates the local player's collider entering a pickup's trigger.
 * Messages that pickups send are checked through PhotonNetwork.sent, in the order they were sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests {
	public PickupTests () {
		Scene.Build();
	}

	static Pickup Place (string spec) {
		return Scene.Place(spec).GetComponent<Pickup>();
	}

	static void Touch (Pickup pickup) {
		pickup.OnTriggerEnter(Player.GetMyPlayer().GetComponent<Collider>());
	}

	[Fact]
	public void SpawnDiscardsBehindTheCameraScalesCoinsAndGivesIds () {
		// The y scale of 2 on the camera bound becomes a uniform startScale of (2,2,2) for coins.
		GameUI.camBound.transform.localScale = new Vector3(1, 2, 1);
		Pickup behind = Place("itemcoin10@-6,20"), coin = Place("itemcoin10@20,20");
		Pickup marker = Place("itemrespawn@30,20"), heart = Place("itemheart@12.34,-3.06");
		Scene.Frame();
		// A pickup placed at x -6 lies behind the camera and is destroyed on its first frame.
		Assert.False(behind);
		Assert.Equal(new Vector3(2, 2, 2), coin.startScale);
		Assert.Equal("coin", coin.objectID);
		Assert.Equal(Pickup.ST_RESPAWN, marker.state);
		// A heart is keyed in objectMap as "p" plus x and y rounded to one decimal place, with no
		// trailing field.
		Assert.Same(heart, MapManager.objectMap["p12.3_-3.1"]);

		// With no camera bound a coin keeps its own scale.
		GameUI.camBound = null;
		coin = Place("itemcoin10@20,20");
		Scene.Frame();
		Assert.Equal(new Vector3(1, 1, 1), coin.startScale);
		Assert.Equal("coin", coin.objectID);
	}

	[Fact]
	public void MultiplayerDiscardsPowerUpsAndHeartsOnARollUnder20 () {
		GameUI.isMulti = true;
		// Roll(0.1) makes Next(100) return 10, which is under 20. Power-ups and hearts are
		// discarded, but coins are kept.
		Common.random = new Roll(0.1);
		Pickup powup = Place("itempowup@20,20"), heart = Place("itemheart@22,20"), coin = Place("itemcoin10@24,20");
		Scene.Frame();
		Assert.False(powup);
		Assert.False(heart);
		Assert.True(coin);

		// Roll(0.2) gives exactly 20, which is not under 20, so the heart survives.
		Common.random = new Roll(0.2);
		heart = Place("itemheart@22,20");
		Scene.Frame();
		Assert.True(heart);
	}

	[Fact]
	public void PickupFloatsFollowsTheScrollPulsesAndIsDrawnToThePlayer () {
		Pickup far = Place("itemheart@20,20"), near = Place("itemheart@4,0");
		Scene.Frame();
		// Resetting the angle to 0 makes the next frame's float offset and scale pulse fixed
		// values that the asserts can compute.
		far.angle = 0;
		Vector3 farBefore = far.transform.position, nearBefore = near.transform.position;
		Scene.Frame();
		Assert.Equal(farBefore.x + Mathf.Sin(0.02f) * 0.05f + 0.1f * 0.3f, far.transform.position.x, 4);
		Assert.Equal(farBefore.y + Mathf.Cos(0.02f) * 0.05f, far.transform.position.y, 4);
		Assert.Equal(far.startScale.x * (1 + Mathf.Sin(2 * 0.2f) * 0.06f), far.transform.localScale.x, 4);
		// Drawn 0.5 toward the player at the origin, against at most 0.08 of float and scroll.
		Assert.True(near.transform.position.x < nearBefore.x - 0.42f);
	}

	[Fact]
	public void CollectingCoinsPaysAndAHeartHealsUpToMaxHP () {
		// The coins are worth 10+25+100+250 = 385. Each coin collected sends one EV_REMOVE event
		// carrying "coin".
		Pickup[] coins = new[] { "10", "25", "100", "250" }.Select(value => Place("itemcoin" + value + "@20,20")).ToArray();
		Pickup heart = Place("itemheart@24,20");
		Scene.Frame();
		Player player = Player.GetMyPlayer();
		// The heart heals from 90 and is capped at 100. hpTotal records only the 10 points
		// actually gained.
		player.hp = 90;
		foreach (Pickup coin in coins)
			Touch(coin);
		Touch(heart);

		Assert.Equal(385, GameUI.myCoin);
		Assert.Equal(385, GameUI.coinCollectCount);
		Assert.All(coins, coin => Assert.False(coin));
		Assert.Equal(4, PhotonNetwork.sent.Count(sent => (byte)sent[0] == Common.EV_REMOVE && ((object[])sent[1])[0] as string == "coin"));
		Assert.Equal(100, player.hp);
		Assert.Equal(10, GameUI.hpTotal);
	}

	[Fact]
	public void PowerUpRaisesTheLevelAndAtLevelFiveIsFiftyCoins () {
		Pickup first = Place("itempowup@20,20"), atMax = Place("itempowup@22,20");
		Scene.Frame();
		Touch(first);
		Assert.Equal(1, GameUI.powerLv);
		Assert.Equal(1, Player.GetMyPlayer().powLv);
		Assert.False(first);

		// At power level 5 the level stays at 5, and the power-up pays 50 coins instead.
		GameUI.powerLv = 5;
		Touch(atMax);
		Assert.Equal(5, GameUI.powerLv);
		Assert.Equal(50, GameUI.myCoin);
	}

	[Fact]
	public void SmallHeartClearItemAndReviveMarkerContacts () {
		Pickup small = Place("itemheartsmall@20,20"), clear = Place("itemclear@22,20"), marker = Place("itemrespawn@24,20");
		marker.targetID = "2";
		Scene.Frame();
		Player player = Player.GetMyPlayer();
		// The small heart and the clear item each add 10 hp, taking the player from 50 to 70. The
		// three contacts send their messages in order: the heart's remove, the clear item with
		// ST_CLEAR, and the revive carrying the marker's targetID.
		player.hp = 50;
		Touch(small);
		Touch(clear);
		Touch(marker);
		Assert.Equal(50 + 10 + 10, player.hp);
		Assert.False(small);
		Assert.Equal(new object[] { "p20_20" }, PhotonNetwork.sent[0][1]);
		Assert.Equal(new object[] { "p22_20", Pickup.ST_CLEAR }, PhotonNetwork.sent[1][1]);
		Assert.Equal(new object[] { "2" }, PhotonNetwork.sent[2][1]);
		Assert.Equal(1, GameUI.achievementSteps["YOUR_ACHIEVEMENT_ID_REVIVE"]);

		// The clear item explodes and is removed on the next frame. The revive marker lasts three
		// more frames, then sends its own remove.
		Scene.Frame();
		Assert.False(clear);
		Assert.Contains("pickupexplosion", Common.GetInstance().GetComponent<AudioSource>().played);
		Assert.NotNull(MapManager.rootRoom.transform.Find("weaponexplode(Clone)"));
		Assert.True(marker);
		for (int i=0; i<3; i++)
			Scene.Frame();
		Assert.False(marker);
		Assert.Equal(new object[] { "p24_20" }, PhotonNetwork.sent[3][1]);
	}

	[Fact]
	public void ContactByAnotherPlayerOrBeforeInvFrameDoesNothing () {
		Pickup coin = Place("itemcoin10@20,20");
		GameObj other = MapManager.spawnPlayer("2", "wingman", 0, 0, "", 0);
		Scene.Frame();
		// Contact from another player's collider, or contact before invFrame, is ignored. The coin
		// stays and no coins are paid.
		coin.OnTriggerEnter(other.GetComponent<Collider>());
		coin.invFrame = Common.FrameCount() + 10;
		Touch(coin);
		Assert.True(coin);
		Assert.Equal(0, GameUI.myCoin);
	}

	[Fact]
	public void RevivalReplacesTheFallenPlayerAtTheCameraTarget () {
		Player fallen = Player.GetMyPlayer();
		Pickup marker = Place("itemrespawn@10,0");
		Scene.Frame();
		GameObject txtLarge = GameUI.objUI.transform.Find("txtLarge").gameObject;
		Assert.True(txtLarge.activeSelf);
		Assert.Equal("AWAITING REVIVAL", txtLarge.GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("pilot", marker.transform.Find("txtName").GetComponent<TextMesh>().text);

		// It keeps pace with the camera for 780 frames, then falls back 0.1 a frame until it is 35 behind.
		while (marker && Time.frameCount < 3000)
			Scene.Frame();
		// The marker is removed after about 780 + 450 frames, with a tolerance of three frames
		// either way. The new player appears at the camera target with 60 frames of
		// invulnerability.
		Assert.InRange(Time.frameCount, 780 + 450 - 3, 780 + 450 + 3);
		Assert.False(fallen);
		Player player = Player.GetMyPlayer();
		Assert.Equal(MapManager.targetCamPos, player.transform.position);
		Assert.Equal(Time.frameCount + 60, player.invFrame);
		Assert.False(txtLarge.activeSelf);
	}

	[Fact]
	public void RevivalWaits1200FramesWhileABossIsPresentAndComesAtStageClear () {
		// While a boss is present, the wait before falling back is 1200 frames instead of 780.
		Scene.Place("bossschlurgle@1000,1000");
		Pickup marker = Place("itemrespawn@10,0");
		while (marker && Time.frameCount < 3000)
			Scene.Frame();
		Assert.InRange(Time.frameCount, 1200 + 450 - 3, 1200 + 450 + 3);

		// Rebuilding the scene clears the boss for the stage-clear half of the test. Entering
		// ST_STAGECLEAR revives the player at once.
		Scene.Build();
		marker = Place("itemrespawn@10,0");
		Scene.Frame();
		GameUI.state = GameUI.ST_STAGECLEAR;
		Scene.Frame();
		Assert.False(marker);
		Assert.Equal(MapManager.targetCamPos, Player.GetMyPlayer().transform.position);
	}
}
