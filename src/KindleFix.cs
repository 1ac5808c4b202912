/*
 * Component whose Start method is empty, so attaching it has no effect.
 */
using UnityEngine;

public class KindleFix : MonoBehaviour 
{
	void Start () {
	}
}
