/*
 * A MonoBehaviour holding two static flags, shared class-wide rather than per instance.
 */
using UnityEngine;

public class FPSInputController : MonoBehaviour {
	public static bool pauseBool;
	public static bool levelComplete;
}
