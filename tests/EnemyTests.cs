using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests {
	public EnemyTests () {
		Scene.Build();
	}

	static Enemy Place (string spec) {
		return Scene.Place(spec).GetComponent<Enemy>();
	}

	[Fact]
	public void SetUpGivesStatsBossTitleCoinsAndPositionId () {
		MapManager.targetCamPos = Vector3.right * -100;
		Enemy boss = Place("bossschlurgle@12.34,-5.06");
		Scene.Frame();

		Assert.Equal(460, boss.hp);
		Assert.Equal(460, boss.maxHP);
		Assert.True(boss.isBoss);
		Assert.True(GameUI.bossList.Contains(boss));
		Assert.Equal("SCHLURGLE THE WISE", boss.nickName);
		Assert.Equal(Enemy.BOSSSCHLURGLE + Enemy.AI_INTRO, boss.state);
		Assert.Same(boss, MapManager.objectMap["e12.3_-5.1_0"]);
		Assert.Equal(460, GameUI.damageTotal);

		// Its 460 coins show at its death: XP, and 200 more as the boss payout.
		boss.setState(boss.dieState);
		Scene.Frame();
		Assert.Equal(660, GameUI.bossCoinCount);
		Assert.Equal(460, GameUI.charXP[GameUI.myCharID]);
	}
}
