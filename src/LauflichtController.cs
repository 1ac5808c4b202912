/*
 * Switches running lights on and off, either all of them or by group, where
 * lauflichterGroupAssignments[k] gives the group of lauflichter[k].
 */
using UnityEngine;

/// <summary>
/// Controller for all Lauflichters of a machine
/// </summary>
public class LauflichtController : MonoBehaviour {
	public Lauflicht[] lauflichter;
	public int[] lauflichterGroupAssignments;

	public void togglePauseOfLauflichterOfGroup(int groupNum) {
		for(int i = 0; i < lauflichterGroupAssignments.Length; i++) {
			if (lauflichterGroupAssignments[i] == groupNum &&
					i < lauflichter.Length) {
				// Each matching light flips its own state, so a group whose members differ stays
				// mixed.
				lauflichter[i].setPause(!lauflichter[i].pause);
			}
		}
	}
	
	public void togglePauseOfAllLauflichter() {
		// The first light's state decides the new state for all, which brings mixed lights back in
		// step.
		bool pause = !lauflichter[0].pause;
		foreach(Lauflicht l in lauflichter) {
			l.setPause(pause);
		}
	}
	
	public bool groupIsOn(int groupNum) {
		for(int i = 0; i < lauflichterGroupAssignments.Length; i++) {
			if (lauflichterGroupAssignments[i] == groupNum &&
					i < lauflichter.Length) {
				// Only the first member found is checked; a group with no members reports true.
				return !lauflichter[i].pause;
			}
		}
		
		return true;
	}
}
