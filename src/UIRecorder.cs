/*
 * Records changes of RecordableUIElement objects into a Timeline keyed by time since recording
 * began, saves it through TimelineSerializer, and replays a saved timeline by scheduling one
 * coroutine per time key. record subscribes to each element's change event, and stopRecord
 * unsubscribes and writes the timeline under the next file number for the current scene. play
 * loads a timeline by name and starts its frames, and stopPlaying cancels them and raises
 * PlaybackEnded. record stops playback first and play stops recording first, so the two never run
 * together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIRecorder : MonoBehaviour
{
	public RecordableUIElement[] recordables;
	
	public bool IsRecording { get; private set; }
	
	public event System.Action<string[]> RecordsChanged;
	
	public bool IsPlaying { get; private set; }
	public event System.Action PlaybackEnded;
	
	private float recordStartTime;
	
	private Timeline timeline;

	// Use this for initialization
	void Start () 
	{
		if(recordables==null || recordables.Length==0)
		{
			// When nothing is assigned in the inspector, every RecordableUIElement in the scene is
			// recorded.
			recordables = FindObjectsOfType(typeof(RecordableUIElement)) as RecordableUIElement[];
		}
		
		timeline = new Timeline();
		
		IsRecording = false;
		IsPlaying = false;
	}
	
	public static UIRecorder inst()
	{
		return FindObjectOfType(typeof(UIRecorder)) as UIRecorder;
	}
	
	public void requestRecords()
	{
		fireRecordsChanged();
	}
	
	public void record()
	{
		// This also raises PlaybackEnded even when nothing was playing.
		stopPlaying();
		
		if(!IsRecording)
		{
			IsRecording = true;
			// A fresh timeline discards whatever was recorded or loaded before.
			timeline = new Timeline();

			foreach(RecordableUIElement i in recordables)
			{
				i.changedAttributesForRecording += HandleEchangedAttributesForRecording;
				i.isRecording = true;
			}

			recordStartTime = Time.time;
		}
	}
	
	public void stopRecord()
	{
		if(IsRecording)
		{
			foreach(RecordableUIElement i in recordables)
			{
				i.changedAttributesForRecording -= HandleEchangedAttributesForRecording;
				i.isRecording = false;
			}

			// The file is named after the existing file count plus one; for example, with three
			// saved records the new one is stored as "4".
			TimelineSerializer.instance.writeTimeline(currentSceneName(),(TimelineSerializer.getRecordFilesCount(currentSceneName())+1).ToString(),timeline);
			fireRecordsChanged();
			
			IsRecording = false;
		}
	}
	
	public void play(string name)
	{
		stopRecord();
		// Cancels any frames still scheduled from an earlier playback.
		StopAllCoroutines();
		IsPlaying = true;

		// A null name replays the timeline already in memory, either the last recording or the
		// last one loaded.
		if(name!=null)
		    timeline = TimelineSerializer.instance.readTimeline(currentSceneName(),name);
		
		if(timeline!=null)
		{
			int i = 1;
			
			// Every key starts its own coroutine that waits that many seconds from now, so all
			// frames fire at their offsets concurrently. The frame enumerated last is the one
			// flagged to end playback.
			foreach(KeyValuePair<float,Dictionary<RecordableUIElement,Dictionary<string,object>>> frame in timeline)
			{
				bool lastKey = (i==timeline.Count);
				StartCoroutine(playFrame(frame.Key,lastKey));
				i++;
			}
		}
	}
	
	public void stopPlaying()
	{
		StopAllCoroutines();
		IsPlaying = false;
		
		if(PlaybackEnded!=null)
		    PlaybackEnded();
	}
	
	void HandleEchangedAttributesForRecording (RecordableUIElement obj,float playPrelay)
	{
		if(IsRecording)
		{
			// The change is stored earlier by playPrelay. For example, a change at 5 seconds with
			// a prelay of 0.5 is stored at 4.5.
			float t = currentTime() - playPrelay;
			
			timeline.createChangeInTimeline(t,obj,obj.getRecordableAttributes(),playPrelay);
		}
	}
	
	private void fireRecordsChanged()
	{
		if(RecordsChanged!=null)
		{
			RecordsChanged(TimelineSerializer.getRecordFiles(currentSceneName()));
		}
	}
	
	IEnumerator playFrame(float f, bool isLast)
	{
		// The frame's data is fetched before the wait.
		Dictionary<RecordableUIElement,Dictionary<string,object>> frame = timeline[f];
		
		yield return new WaitForSeconds(f);
		
		foreach(RecordableUIElement uiElem in frame.Keys)
		{
			uiElem.playAttributes(frame[uiElem]);
		}
		
		if( isLast )
		    stopPlaying();
	}
	
	private float currentTime()
	{
		return (Time.time - recordStartTime);
	}
	
	private void printDict(float f, Dictionary<RecordableUIElement,Dictionary<string,object>> dict)
	{
		Debug.Log("DICTIONARY at "+f);
		
		foreach(var v in dict)
		{
			Debug.Log("- Elem: "+v.Key);
			
			foreach(var v2 in v.Value)
			{
				Debug.Log("-- "+v2.Key + ":" +v2.Value);
			}
		}
	}
	
	string currentSceneName()
	{
		// Records are grouped per scene under the loaded level's name.
		return Application.loadedLevelName;
	}
}
