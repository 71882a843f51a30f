/*
 * A MonoBehaviour holding four static counters and one flag, shared class-wide, not per instance.
 */
using UnityEngine;

public class Hit_Body : MonoBehaviour {
	public static int enemyHitCount;
	public static int innocentKilled;
	public static int enemyHasEscpaed;
	public static int didEnemyKilledInnocent;
	public static bool shouldRun;
}
