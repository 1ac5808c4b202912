// Job 29: the recorder popover records the merry-go-round's compact bar, saves, lists and replays the records.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RecorderTests : SceneTest {
	/// <summary>
	/// Entry is the first cloned item in the records list, found by its path.
	/// </summary>
	const string Restraint = "MerryGoRoundCompactGUI/restraintToggle", Speed = "MerryGoRoundCompactGUI/dreherMotorSlider",
			Entry = "recordItemsHolder/recordItemPrefab(Clone)";

	static MerryGoRoundRideController Ride => Get<MerryGoRoundRideController>();
	static UIRecorder Recorder => UIRecorder.inst();
	static string Hint => Get<HintGUI>().GetComponent<tk2dTextMesh>().text;

	// Opens the popover and flips its record button.
	static void ToggleRecording() {
		Driver.Click("recorderButton");
		Driver.Click("recordNowButton");
	}

	/// <summary>
	/// Reads a saved timeline and flattens all its time keys into the distinct names of the
	/// elements they change.
	/// </summary>
	static string[] Recorded(string name) {
		return TimelineSerializer.instance.readTimeline("MerryGoRound", name).Values.SelectMany(f => f.Keys).Select(e => e.name).Distinct().ToArray();
	}

	[Fact]
	public void RecordsTheControlsAndReplaysThemAfterAReload() {
		Load("MerryGoRound");
		ToggleRecording();
		Assert.True(Recorder.IsRecording);
		// Starting a recording closes the popover so the ride's bar can be used.
		Assert.False(Driver.Find("RecordingCompactGUI").transform.Find("recordingPopover").gameObject.activeSelf);
		Driver.Click(Restraint);
		Driver.Slide(Speed, 1);
		UnityPlayer.Run(2);
		ToggleRecording();
		Assert.False(Recorder.IsRecording);
		// Stopping writes record 1 under persistentDataPath/records/MerryGoRound and lists it as
		// "Record 1".
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "records", "MerryGoRound", "1.rec")));
		Assert.Equal("Record 1", Driver.Find(Entry).GetComponentInChildren<tk2dTextMesh>().text);

		// Reloading resets the ride, so its open restraints prove the replay, not the recording,
		// closes them.
		Load("MerryGoRound");
		Assert.True(Ride.restraintController.isOpened());
		Driver.Click("recorderButton");
		Driver.Click(Entry);
		Assert.True(Recorder.IsPlaying);
		// The start angle is kept so a change after the replay shows the motor really turned.
		float angle = Ride.dreherMotorController.transform.localEulerAngles.y;
		UnityPlayer.Run(4);
		Assert.True(Ride.restraintController.isClosed());
		Assert.True(Driver.Find(Restraint).GetComponent<tk2dUIToggleButtonX>().IsOn);
		Assert.Equal(1, Driver.Find(Speed).GetComponent<SnappingSlider>().Value, 2);
		Assert.True(Ride.dreherMotorController.getSpeed() > 0);
		Assert.NotEqual(angle, Ride.dreherMotorController.transform.localEulerAngles.y);
		// By four seconds the replay has ended on its own.
		Assert.False(Recorder.IsPlaying);
	}

	[Fact]
	public void APressStopsTheReplayAndEachRecordInTheListHoldsAndPlaysItsOwnInput() {
		Load("MerryGoRound");
		ToggleRecording();
		Driver.Click(Restraint);
		UnityPlayer.Run(3);
		Driver.Slide(Speed, 1);
		ToggleRecording();

		Load("MerryGoRound");
		Driver.Click("recorderButton");
		Driver.Click(Entry);
		UnityPlayer.Run(0.5f);
		// A second press of the recorder button during a replay stops it.
		Driver.Click("recorderButton");
		Assert.False(Recorder.IsPlaying);
		Assert.Equal("Stopped playback", Hint);
		// The half second played had closed the restraints, but the slider move recorded at three
		// seconds never came, so the speed stays 0.
		UnityPlayer.Run(4);
		Assert.True(Ride.restraintController.isClosed());
		Assert.Equal(0, Driver.Find(Speed).GetComponent<SnappingSlider>().Value);

		// Not in the initial state: the restraints are closed.
		Driver.Click("recordNowButton");
		Assert.StartsWith("Bring ride in inital state", Hint);
		Assert.False(Recorder.IsRecording);
		// The refused record button snaps back off.
		Assert.False(Driver.Find("recordNowButton").GetComponent<tk2dUIToggleButton>().IsOn);

		// Opening the restraints brings the ride back to its initial state, so recording may
		// start.
		Driver.Click(Restraint);
		Driver.Click("recordNowButton");
		Driver.Click("MerryGoRoundCompactGUI/parkButton");
		ToggleRecording();
		// The new record holds only the park press; the first keeps its toggle and slider.
		Assert.Equal(new[] { "parkButton" }, Recorded("2"));
		Assert.Equal(new[] { "restraintToggle", "dreherMotorSlider" }, Recorded("1"));

		// The list shows the newest record first: its second entry replays the first record.
		Driver.Click("Record 1");
		UnityPlayer.Run(4);
		Assert.True(Ride.restraintController.isClosed());
		Assert.Equal(1, Driver.Find(Speed).GetComponent<SnappingSlider>().Value, 2);
	}

	[Fact]
	public void TheSerializerReadsBackWhatItWrote() {
		Load("MerryGoRound");
		RecordableUIElement park = Driver.Find("MerryGoRoundCompactGUI/parkButton").GetComponent<RecordableUIElement>();
		Timeline written = new Timeline();
		// One change with a float, an int, a bool and a string checks that each value type
		// survives the round trip.
		written.createChangeInTimeline(0.5f, park, new Dictionary<string, object> { { "f", 0.25f }, { "i", 3 }, { "b", true }, { "s", "text" } });
		TimelineSerializer.instance.writeTimeline("MerryGoRound", "7", written);
		Assert.Equal(written[0.5f][park], TimelineSerializer.instance.readTimeline("MerryGoRound", "7")[0.5f][park]);
		// A record that was never written reads back as null.
		Assert.Null(TimelineSerializer.instance.readTimeline("MerryGoRound", "8"));
	}
}
