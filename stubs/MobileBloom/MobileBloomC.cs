// Stand-in for the mobile bloom image effect (MobileBloomC): keeps its intensity, draws nothing.
using UnityEngine;

public class MobileBloomC : MonoBehaviour
{
	public float intensity = 0.5f;
}
