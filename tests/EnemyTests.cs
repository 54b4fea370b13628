/*
 * Tests for Enemy setup, reward rolls, per-frame behaviour, hit flashes, ownership hand-over and
 * death payouts, driven through Scene frames. Each test places objects from a "name@x,y" spec with
 * Scene.Place, runs frames with Scene.Frame, and then reads the static state that enemies write
 * into GameUI and MapManager. Every test reads and writes that shared static state, so test
 * parallelization is turned off for the assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests {
	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts from a freshly built scene.
	/// </summary>
	public EnemyTests () {
		Scene.Build();
	}

	/// <summary>
	/// Expects the placed object to carry an Enemy component. It returns null when no Enemy is
	/// present.
	/// </summary>
	static Enemy Place (string spec) {
		return Scene.Place(spec).GetComponent<Enemy>();
	}

	[Fact]
	public void SetUpGivesStatsBossTitleCoinsAndPositionId () {
		MapManager.targetCamPos = Vector3.right * -100;
		Enemy boss = Place("bossschlurgle@12.34,-5.06");
		Scene.Frame();

		// The boss's hp and maxHP both come out at 460. The same figure is added to
		// GameUI.damageTotal at setup.
		Assert.Equal(460, boss.hp);
		Assert.Equal(460, boss.maxHP);
		Assert.True(boss.isBoss);
		Assert.True(GameUI.bossList.Contains(boss));
		Assert.Equal("SCHLURGLE THE WISE", boss.nickName);
		Assert.Equal(Enemy.BOSSSCHLURGLE + Enemy.AI_INTRO, boss.state);
		// The key is "e", then x and y rounded to one decimal place, then a trailing 0. For
		// example, 12.34 becomes 12.3 and -5.06 becomes -5.1.
		Assert.Same(boss, MapManager.objectMap["e12.3_-5.1_0"]);
		Assert.Equal(460, GameUI.damageTotal);

		// Its 460 coins show at its death: XP, and 200 more as the boss payout.
		boss.setState(boss.dieState);
		Scene.Frame();
		Assert.Equal(660, GameUI.bossCoinCount);
		Assert.Equal(460, GameUI.charXP[GameUI.myCharID]);
	}

	[Fact]
	public void RewardRatioInMultiplayerAndTheNoCoinRollOfSmallEnemies () {
		// Every roll at half its range: the no-coin roll (50) comes in under 75.
		Common.random = new Roll(0.5);
		Enemy plane = Place("enemyplane1@20,0"), rock = Place("enemyrock3@22,0");
		Scene.Frame();
		// A single player gets a rewardRatio of 0 for this rock type.
		Assert.Equal(0, rock.rewardRatio);
		plane.setState(plane.dieState);
		rock.setState(rock.dieState);
		Scene.Frame();
		Assert.Empty(Object.FindObjectsOfType<Pickup>());
		// XP is taken before the roll: the plane's 10, and none for the rock.
		Assert.Equal(10, GameUI.charXP[GameUI.myCharID]);

		// Next(100) now returns 90. That is not under 75, so the plane's death drops exactly one
		// pickup.
		Common.random = new Roll(0.9);
		plane = Place("enemyplane1@20,0");
		Scene.Frame();
		plane.setState(plane.dieState);
		Scene.Frame();
		Assert.Single(Object.FindObjectsOfType<Pickup>());

		// With two players every type's ratio is 0.5, the rock's 0 too.
		GameUI.isMulti = true;
		// Adding a second player is what switches on the multiplayer ratio.
		MapManager.spawnPlayer("2", "wingman", 0, 0, "", 0);
		rock = Place("enemyrock3@22,0");
		Scene.Frame();
		Assert.Equal(0.5f, rock.rewardRatio);
	}

	[Fact]
	public void CharacterSelectRemovesOnlyTheEnemyComponent () {
		// In character select, the Enemy component is removed on the first frame. The GameObject
		// stays, and no hp is added to damageTotal.
		GameUI.state = GameUI.ST_CHARSELECT;
		GameObject obj = Scene.Place("enemyplane1@20,0");
		Scene.Frame();
		Assert.True(obj);
		Assert.Null(obj.GetComponent<Enemy>());
		Assert.Equal(0, GameUI.damageTotal);
	}

	[Fact]
	public void FrameEndsTheIntroAtTheCameraMovesAlongTheFacingAndRunsTheTypesDeath () {
		MapManager.scrollVel = Vector3.zero;
		// The boss's intro and the rock's death are checked together with the plane's movement
		// across the same two frames.
		Enemy boss = Place("bossschlurgle@40,0"), rock = Place("enemyrock1@25,0");
		GameObject plane = Scene.Place("enemyplane1@20,0");
		plane.transform.eulerAngles = new Vector3(0, -90, 0);
		Scene.Frame();
		Assert.Equal(Enemy.BOSSSCHLURGLE + Enemy.AI_INTRO, boss.state);

		// Moving the camera target here ends the boss intro on the next frame. Until then, the
		// boss stays in BOSSSCHLURGLE + AI_INTRO.
		MapManager.targetCamPos = Vector3.right * 15;
		rock.setState(rock.dieState);
		Scene.Frame();
		Assert.Equal(Enemy.BOSSSCHLURGLE, boss.state);
		// The plane is turned to a yaw of -90, and the scroll is zeroed. Over two frames it moves
		// 0.45 a frame toward -x, from 20 to 19.1.
		Assert.Equal(20 - 2 * 0.45f, plane.transform.position.x, 3);
		Assert.Equal(0, plane.transform.position.y, 3);
		Assert.False(rock);
	}

	[Fact]
	public void HitFlashRestoresTheColoursAndAGoneOwnerIsTakenOver () {
		Color own = new Color(0.5f, 0.5f, 0.5f, 1);
		GameObject obj = Scene.Place("enemyplane1@20,0");
		SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
		sprite.color = own;
		Enemy plane = obj.GetComponent<Enemy>();
		Scene.Frame();
		// With two flash frames, the next frame shows a changed colour and the frame after
		// restores the sprite's own colour.
		plane.flashFrame = 2;
		plane.isAI = true;
		// An owner id that matches no player lets the periodic ownership check take the enemy
		// over.
		plane.ownerID = "7";
		Scene.Frame();
		Assert.NotEqual(own, sprite.color);
		Scene.Frame();
		Assert.Equal(own, sprite.color);

		// Checked every 120 frames from its spawn at frame 1: frame 121 hands it to the local player.
		while (Time.frameCount < 120)
			Scene.Frame();
		Assert.Equal("7", plane.ownerID);
		Scene.Frame();
		Assert.Equal(Common.getMyPlayerID(), plane.ownerID);
	}

	[Fact]
	public void DeathPaysCoinsLargestFirstLeavesACorpseAndGivesXP () {
		// 1000 hp and no boss title, so it pays its own 1000 coins. No camera bound is set.
		GameUI.camBound = null;
		Enemy enemy = Place("bossbehemoth@20,0");
		enemy.objDie = new GameObject("corpse");
		enemy.objDie.AddComponent<Corpse>();
		Scene.Frame();
		// Moving the enemy one unit right before it dies gives the corpse a hurtDir of
		// Vector3.right.
		enemy.transform.position += Vector3.right;
		enemy.setState(enemy.dieState);
		Scene.Frame();

		string[] paid = Object.FindObjectsOfType<Pickup>().Select(coin => coin.name).ToArray();
		// The coins come out largest first and add up to 1000: 2×250 + 3×100 + 6×25 + 5×10.
		Assert.Equal("250 250 100 100 100 25 25 25 25 25 25 10 10 10 10 10", string.Join(" ", paid).Replace("itemcoin", ""));
		Assert.StartsWith("explode", Common.GetInstance().GetComponent<AudioSource>().played[0]);
		Assert.NotNull(MapManager.rootRoom.transform.Find("fxexplode"));
		Assert.Equal(Vector3.right, enemy.objCorpse.GetComponent<Corpse>().hurtDir);
		Assert.False(enemy);
		// After the enemy dies, its position key is removed from objectMap.
		Assert.False(MapManager.objectMap.ContainsKey("e20_0_0"));
		Assert.Equal(1000, GameUI.charXP[GameUI.myCharID]);
	}

	[Fact]
	public void BossPaysThroughGameUIClearingTheStageWithBurstingCoins () {
		GameUI.camBound = null;
		Player player = Player.GetMyPlayer();
		// The player is placed far above the stage, so its collider does not touch the burst of
		// coins.
		player.transform.position = player.pos = Vector3.up * 100;
		Enemy boss = Place("bosscrushinator@20,0");
		Scene.Frame();
		boss.setState(boss.dieState);
		Scene.Frame();
		// A boss pays the 200 payout plus its own 130 coins into bossCoinCount, not as Pickups.
		// Its achievement is recorded, and it is removed from bossList.
		Assert.Equal(200 + 130, GameUI.bossCoinCount);
		Assert.Empty(Object.FindObjectsOfType<Pickup>());
		Assert.Contains("YOUR_ACHIEVEMENT_ID_CRUSHINATOR", GameUI.achievements);
		Assert.Empty(GameUI.bossList);

		// On the next frame the boss coins burst out. 330 coins at 10 each gives 33 pickups, and
		// the stage enters ST_STAGECLEAR.
		MapManager.camRangeX = 2;
		Scene.Frame();
		Pickup[] coins = Object.FindObjectsOfType<Pickup>();
		Assert.Equal(33, coins.Length);
		Assert.Equal(GameUI.ST_STAGECLEAR, GameUI.state);
		Scene.Frame();
		Assert.All(coins, coin => Assert.Equal(Pickup.ST_BOSSCOIN, coin.state));
		Assert.All(coins, coin => Assert.False(coin.GetComponent<SphereCollider>().enabled));
		// After 41 more frames, every coin sits within camRangeX (2) of the camera target with its
		// collider turned on again. Collecting one coin then pays 10.
		for (int i=0; i<41; i++)
			Scene.Frame();
		Assert.All(coins, coin => Assert.InRange(coin.transform.position.x - MapManager.targetCamPos.x, -2, 2));
		Assert.All(coins, coin => Assert.True(coin.GetComponent<SphereCollider>().enabled));
		coins[0].OnTriggerEnter(player.GetComponent<Collider>());
		Assert.Equal(10, GameUI.myCoin);
	}
}
