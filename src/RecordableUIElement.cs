/*
 * Base for UI elements whose interactions can be recorded and replayed. While isRecording is set,
 * subclasses store named attributes with recordAttribute. A commit raises
 * changedAttributesForRecording with this element and a play delay. playAttributes swaps in a
 * given dictionary and lets the subclass act on it.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class RecordableUIElement : MonoBehaviour {

	public bool isRecording;
	private Dictionary<string,object> recordableAttributes;

	public event System.Action<RecordableUIElement,float> changedAttributesForRecording;

	void Awake(){
		recordableAttributes=new Dictionary<string, object>();
	}

	public void playAttributes(Dictionary<string,object> attributes){
		// The caller's dictionary replaces the field by reference, so a later recording clears and
		// writes into that same dictionary.
		recordableAttributes=attributes;
		doPlayAttributes();
	}

	protected abstract void doPlayAttributes();

	public Dictionary<string,object> getRecordableAttributes(){
		return recordableAttributes;
	}

	protected void changeAttributes(float playPrelay=0){
		// if we are recording send event with recorded Attributes
		if(isRecording && changedAttributesForRecording!=null){
			changedAttributesForRecording.Invoke(this,playPrelay);
		}
	}

	/// <summary>
	/// Does nothing unless recording. clear drops earlier attributes first, and commit false only
	/// stores the value without raising the event.
	/// </summary>
	protected void recordAttribute(string name, object data, bool clear=true, float playPrelay=0, bool commit=false){
		// if we are recording add attribute
		if(isRecording){
			setAttribute(name, data, clear);
			if(commit){
				changeAttributes(playPrelay);
			}
		}
	}

	protected object getAttribute(string key){
		object val=null;
		// A missing key leaves val null, which subclasses read as "not recorded".
		recordableAttributes.TryGetValue(key, out val);
		return val;
	}

	private void setAttribute(string name, object data, bool clear=true){
		if(clear){
			recordableAttributes.Clear();
		}
		recordableAttributes[name]=data;
	}
}
