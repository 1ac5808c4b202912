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
}
