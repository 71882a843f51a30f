/*
 * A MonoBehaviour holding one static integer, shared by every instance and caller.
 */
using UnityEngine;

public class LevelControlScript : MonoBehaviour {
	public static int levelNumber;
}
