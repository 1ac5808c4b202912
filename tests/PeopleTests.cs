// Job 31: riders board when the restraints close and leave when they open; the Riesenrad's queue.
using System.Linq;
using UnityEngine;
using Xunit;

public class PeopleTests : SceneTest {
	static Transform[] Riders() {
		return Get<PeopleController>().peopleInRide;
	}

	[Fact]
	public void RidersAppearWhenTheRestraintsCloseAndLeaveWhenTheyOpen() {
		Load("MerryGoRound");
		Assert.All(Riders(), r => Assert.Equal(Vector3.zero, r.localScale));
		Driver.Click("MerryGoRoundCompactGUI/restraintToggle");
		UnityPlayer.Run(1.6f);
		Assert.All(Riders(), r => Assert.Equal(Vector3.one, r.localScale));
		Driver.Click("MerryGoRoundCompactGUI/restraintToggle");
		UnityPlayer.Run(1.9f);
		Assert.All(Riders(), r => Assert.Equal(Vector3.one, r.localScale));
		UnityPlayer.Run(1.7f);
		Assert.All(Riders(), r => Assert.Equal(new Vector3(0, 0, 1), r.localScale));
	}

	static QueuePerson[] Queue() {
		return Object.FindObjectsOfType<QueuePerson>().OrderByDescending(p => p.transform.position.x).ToArray();
	}

	static float[] Standing() {
		return Queue().Select(p => p.transform.position.x).ToArray();
	}

	// Walkers go from x -10 to the End box at -2 (boxes 1 wide). Two spawners run (Start's, and
	// setActive(true) from SettingsController's start), so the first walker is stopped at the start by
	// the second, and boards first.
	[Fact]
	public void QueueWalksUpStopsAtTheEndOrBehindAnotherBoardsAndClearsWithoutPassengers() {
		Load("Riesenrad");
		UnityPlayer.Run(40);
		float[] standing = Standing();
		Assert.Equal(5, standing.Length);
		Assert.Equal(-3, standing[0], 3);
		Assert.Equal(1, standing[3] - standing[4], 3);
		UnityPlayer.Run(2);
		Assert.Equal(standing, Standing());

		Transform lowest = Get<QueuePeopleController>().gondolas.OrderBy(g => g.position.y).First();
		Driver.Click("RiesenradCompactGUI/tempStopButton");
		Assert.Equal(4, Queue().Length);
		Assert.Equal(1, lowest.GetChildCount());
		UnityPlayer.Run(15);
		Assert.Equal(new[] { -3f, -4 }, Standing().Take(2).Select(x => (float) System.Math.Round(x, 3)));

		Driver.Back();
		Driver.Click("showPassengersToggle");
		UnityPlayer.Run(15);
		Assert.Empty(Queue());
	}
}
