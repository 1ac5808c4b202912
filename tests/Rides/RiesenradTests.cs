// Job: operate the Ferris wheel with its compact bar and its panel; a temporary stop boards a queued person.
using System.Linq;
using UnityEngine;
using Xunit;

public class RiesenradTests : SceneTest {
	[Fact]
	public void WheelTurnsAndTemporaryStopBoardsTheFirstQueuedPerson() {
		Load("Riesenrad");
		RiesenradRideController ride = Get<RiesenradRideController>();
		Transform wheel = ride.hauptMotorController.transform;
		Driver.Slide("RiesenradCompactGUI/hauptMotorSlider", 1);
		UnityPlayer.Run(2);
		// Full slider gives a speed of 20.
		Assert.Equal(20, ride.hauptMotorController.getSpeed());
		float angle = wheel.localEulerAngles.z;
		UnityPlayer.Run(9);
		// Nine seconds at 20 degrees a second is 180 degrees, the half turn checked here to zero
		// decimal places.
		Assert.Equal(180, Mathf.DeltaAngle(angle, wheel.localEulerAngles.z), 0);
		// While the wheel turns, every gondola stays within 20 degrees of upright.
		Assert.All(ride.peopleController.gondolas, g => Assert.InRange(Mathf.DeltaAngle(0, g.rotation.eulerAngles.z), -20, 20));

		// The first queued person and the queue length are read before the press, so the boarding
		// can be checked against them.
		QueuePerson first = Object.FindObjectsOfType<QueuePerson>().First();
		int queued = Object.FindObjectsOfType<QueuePerson>().Length;
		Transform lowest = ride.peopleController.gondolas.OrderBy(g => g.position.y).First();
		Driver.Press("RiesenradCompactGUI/tempStopButton");
		// The press destroys the queued object at once, so Unity's bool conversion of the
		// destroyed object reports false.
		Assert.False(first);
		Assert.Equal(queued - 1, Object.FindObjectsOfType<QueuePerson>().Length);
		// The person is seated in the lowest gondola as a clone named after its spawn index. The
		// field is still read from the destroyed object's managed side.
		Assert.Equal("seated" + first.spawnIndex + "(Clone)", lowest.GetChild(0).name);
		UnityPlayer.Run(0.5f);
		// While the button is held the wheel stops. After release it is back at 20 within one
		// second.
		Assert.Equal(0, ride.hauptMotorController.getSpeed());
		Driver.Release("RiesenradCompactGUI/tempStopButton");
		UnityPlayer.Run(1);
		Assert.Equal(20, ride.hauptMotorController.getSpeed());

		Driver.Click("panelGuiButton");
		// The panel's slider opens already at 1, matching the compact bar's setting.
		Assert.Equal(1, Driver.Find("RiesenradPanelGUI/hauptMotorSlider").GetComponent<tk2dUIScrollbar>().Value);
		Driver.Slide("RiesenradPanelGUI/hauptMotorSlider", 0);
		UnityPlayer.Run(1);
		// One second after setting zero, the angle is taken. An unchanged angle one second later
		// shows the wheel has stopped.
		angle = wheel.localEulerAngles.z;
		UnityPlayer.Run(1);
		Assert.Equal(0, ride.hauptMotorController.getSpeed());
		Assert.Equal(angle, wheel.localEulerAngles.z);
	}
}
