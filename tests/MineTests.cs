/*
 * Tests Mine placement: snapping to a grid cell, replacing an older mine in the same cell, and
 * sweeping mines left behind the camera. Mines are looked up through Mine.mineMap and
 * Mine.getMine.
 */
using UnityEngine;
using Xunit;

public class MineTests {
	public MineTests () {
		Scene.Build();
	}

	static Mine Place (string spec) {
		return Scene.Place(spec).GetComponent<Mine>();
	}

	[Fact]
	public void MineSnapsToTheGridAndASecondInTheCellReplacesIt () {
		// Both 7.4,2.6 and 6,4 fall in the cell keyed "5_5", whose centre is (5,5,0). A mine's
		// dieState is 0, and its invFrame lies far in the future.
		Mine first = Place("enemymine1@7.4,2.6");
		Scene.Frame();
		Assert.Equal(new Vector3(5, 5, 0), first.transform.position);
		Assert.Same(first, Mine.getMine(new Vector3(6, 4, 0)));
		Assert.Equal(0, first.dieState);
		Assert.True(first.invFrame >= Common.FrameCount() + 99999);

		Mine second = Place("enemymine1@6,4");
		Scene.Frame();
		Assert.False(first);
		Assert.Same(second, Mine.mineMap["5_5"]);
	}

	[Fact]
	public void MinesBehindTheCameraAreSweptWhenOneIsAddedAtMostOncePer30Frames () {
		Mine behind = Place("enemymine1@0,0");
		Scene.Frame();
		MapManager.targetCamPos = Vector3.right * 100;
		// This mine is added within 30 frames of the first one, so no sweep runs and the mine
		// behind the camera survives.
		Place("enemymine1@100,0");
		Scene.Frame();
		Assert.True(behind);

		// Once frame 31 is reached, adding another mine sweeps the mine at the origin, which is
		// now behind the camera.
		while (Time.frameCount < 31)
			Scene.Frame();
		Place("enemymine1@110,0");
		Scene.Frame();
		Assert.False(behind);
		Assert.Null(Mine.getMine(Vector3.zero));
	}
}
