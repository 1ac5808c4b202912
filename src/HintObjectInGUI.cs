/*
 * Marker component that makes HintGUI send a message instead of pulsing the object's scale.
 */
using UnityEngine;

public class HintObjectInGUI : MonoBehaviour {

}
