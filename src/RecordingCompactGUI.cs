/*
 * Drives a compact record-and-playback panel for the ride. It toggles a popover, starts and stops
 * recording from a toggle, and builds a horizontal row of clickable items from the recorder's
 * record list. Recording and playback may only start when the ride controller reports its initial
 * state. Any UI press during playback stops it. Status icons are refreshed after each change.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class RecordingCompactGUI : MonoBehaviour 
{
	UIRecorder uiRecorder;
	public tk2dUIItem recorderButton;
	public tk2dSprite recordingStatusIcon, inactiveStatusIcon, playingStatusIcon;
	public GameObject recordingPopover;
	public tk2dUIToggleButton recordNowButton;
	public tk2dUIScrollableArea recordsScrollArea;

	public Transform recordItemsHolder;
	public Transform recordItemPrefab;
	Bounds recordItemBounds;
	/// <summary>
	/// The records scroll area's content length, captured on the first list build. The -1 means not
	/// yet captured.
	/// </summary>
	Transform[] recordItems;
	
	float initialContentLength = -1f;

	void Start () {
		uiRecorder = UIRecorder.inst();
		registerEvents();
		recordNowButton.IsOn = false;
		uiRecorder.requestRecords();
		// Flips the popover once, from whatever state it has in the scene.
		HandleRecorderButtonOnClick();

		displayRecorderStatus();
	}

	void registerEvents(){
		recorderButton.OnClick += HandleRecorderButtonOnClick;
		recordNowButton.OnToggle += HandleRecordNowButtonOnToggle;
		uiRecorder.RecordsChanged += HandleUiRecorderRecordsChanged;
		uiRecorder.PlaybackEnded += HandleUiRecorderPlaybackEnded;
		tk2dUIManager.Instance.OnAnyPress += Handletk2dUIManagerInstanceOnAnyPress;
	}

	void Handletk2dUIManagerInstanceOnAnyPress(){
		if(uiRecorder.IsPlaying){
			var pressedItem = tk2dUIManager.Instance.PressedUIItem;
			if(pressedItem != null){
				// Any UI press stops a running playback and shows a hint.
				uiRecorder.stopPlaying();
				HintGUI.getInstance().showTextHint(Localization.Instance.s("stopped_playback", "Stopped playback"), 3f);
			}
		}
	}

	void HandleUiRecorderPlaybackEnded(){
		displayRecorderStatus();
	}

	void HandleRecordNowButtonOnToggle (tk2dUIToggleButton obj)
	{
		if(obj.IsOn){
			// check before record if central controler is in initial state.
			// we need that to replay in the same desired state.
			BasicRideController centralController =  BasicRideController.findCurrentInstance();
			if(!centralController.isInInitialState()) {
				HintGUI.getInstance().showTextHint(Localization.Instance.s("bring_initial_state_before_record",
				                                                           "Bring ride in inital state (park engines) and open restraints, before recording."), 4f);

				// The handler is detached while the toggle is reset. Otherwise resetting IsOn
				// would re-enter this method through its else branch and call stopRecord.
				obj.OnToggle -= HandleRecordNowButtonOnToggle;
				obj.IsOn = false;
				obj.OnToggle += HandleRecordNowButtonOnToggle;
			}else {
				uiRecorder.record();
				// Closes or opens the popover by flipping it, after recording has started.
				togglePopover();
			}
		}else {
			uiRecorder.stopRecord();
		}

		displayRecorderStatus();
	}

	void HandleRecorderButtonOnClick(){
		togglePopover();
	}

	public void togglePopover(){
		recordingPopover.SetActive(!recordingPopover.activeSelf);
	}

	void HandleUiRecorderRecordsChanged (string[] availableRecords)
	{
		generateRecordItems(availableRecords);
	}

	/// <summary>
	/// Exactly one icon ends up active. Recording takes precedence over playing.
	/// </summary>
	void displayRecorderStatus(){
		recordingStatusIcon.gameObject.SetActive(false);
		inactiveStatusIcon.gameObject.SetActive(false);
		playingStatusIcon.gameObject.SetActive(false);

		if(uiRecorder.IsRecording){
			recordingStatusIcon.gameObject.SetActive(true);
		}else if(uiRecorder.IsPlaying){
			playingStatusIcon.gameObject.SetActive(true);
		}else {
			inactiveStatusIcon.gameObject.SetActive(true);
		}
	}

	void removeRecordItems(){
		for (int i = 0; i < recordItemsHolder.GetChildCount(); i++) {
			var child = recordItemsHolder.GetChild(i);
			Destroy(child.gameObject);
		}
		// Destroy only acts at the end of the frame, so children are detached now. That keeps the
		// old items out of the layout pass that follows in the same call.
		recordItemsHolder.DetachChildren();
	}

	/// <summary>
	/// Generate and position Record Items. And adapt content height 
	/// for the window based on amount of items.
	/// </summary>
	void generateRecordItems(string[] names){
		removeRecordItems();

		if(names != null) {
			#region sort list
			var list = new List<string>(names);
			list.Sort();
			// Sorting and then reversing gives descending name order.
			list.Reverse();
			#endregion
			int nextPos = 0;
			int amountNewRecords = 0;
			Transform recordItem = null;
			
			foreach (var recordName in list) {
				// Keeps the part after the last "/" and drops ".rec", so "dir/7.rec" is shown as
				// "7".
				string newName = recordName.Substring(recordName.LastIndexOf("/")+1).Replace(".rec", string.Empty);
				recordItem = generatedRecordItem(newName, recordName);
				// place
				Vector3 newLocalPosition = recordItem.localPosition;
				// Setting x to 0, 1, 2… fixes the order, because HorizontalLayout sorts by x
				// before placing.
				newLocalPosition.x = nextPos;
				recordItem.localPosition = newLocalPosition;
				nextPos++;
				amountNewRecords++;
			}

			// needed when moved to HorizontalLayout
			recordItemsHolder.GetComponent<HorizontalLayout>().doLayout();
			
			// make scroll area wider, so all items fit
			if(initialContentLength == -1f) initialContentLength = recordsScrollArea.ContentLength;
			
			float spaceBetweenRecordsX = 55f;
			// With an initial length of 100 and 3 records, the length becomes (100 + 165) · 1.02 =
			// 270.3. It is always based on the first captured length, so rebuilds don't
			// accumulate.
			recordsScrollArea.ContentLength = (initialContentLength + amountNewRecords * spaceBetweenRecordsX) * 1.02f;
		}
	}

	Transform generatedRecordItem(string displayName, string name){
		Transform recordItem = Instantiate(recordItemPrefab) as Transform;
		// Setting parent keeps the world pose, so the prefab's local transform is copied back
		// afterwards.
		recordItem.parent = recordItemsHolder;
		recordItem.localScale = recordItemPrefab.localScale;
		recordItem.localRotation = recordItemPrefab.localRotation;
		recordItem.localPosition = recordItemPrefab.localPosition;
		
		recordItem.GetComponent<tk2dUIItem>().OnClick += delegate {
			// Captures this call's name parameter, so each item plays its own record.
			recordClickHandler(name);
		};
		var textMesh = recordItem.GetComponentInChildren<tk2dTextMesh>();
		if(textMesh != null) {
			textMesh.text = "Record " + displayName;
			textMesh.Commit();
		}
		
		return recordItem;
	}

	void recordClickHandler(string name){
		// check before play if central controler is in initial state.
		// we need that to replay in the same desired state by playback. 
		BasicRideController centralController =  BasicRideController.findCurrentInstance();
		if(!centralController.isInInitialState()) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("bring_initial_state_before_play",
			                                                           "Bring ride in inital state (park engines) and open restraints, before replay of record."), 4f);
			return;
		}

		uiRecorder.play(name);
		displayRecorderStatus();
		// Flips the popover 0.1 s later instead of inside this click handler.
		StartCoroutine(fakeRecordButtonOnClick());
	}

	System.Collections.IEnumerator fakeRecordButtonOnClick(){
		yield return new WaitForSeconds(0.1f);
		HandleRecorderButtonOnClick();
	}
}
