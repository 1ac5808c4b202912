using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Timeline maps key:timeValues to values:dictionary of recordable UI element attributes
/// this allows keeping track of the state of elements over time and manipulating those elements accordingly
/// </summary>
public class Timeline : SortedDictionary<float,Dictionary<RecordableUIElement,Dictionary<string,object>>> {

	public void createChangeInTimeline(float t,RecordableUIElement elem, Dictionary<string,object> attributes, float playPrelay=0){
		// create dictionary for key t if missing
		if(!ContainsKey(t)){
			Add(t,new Dictionary<RecordableUIElement, Dictionary<string, object>>());
		}
		this[t][elem]=new Dictionary<string, object>(attributes);
	}
}
