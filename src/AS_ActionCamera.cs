/*
 * A MonoBehaviour holding one static float, shared by every instance and caller.
 */
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour {
	public static float initialFixedTimeStep;
}
