/*
 * A MonoBehaviour holding one static flag, shared by every instance and caller.
 */
using UnityEngine;

public class AS_Bullet : MonoBehaviour {
	public static bool isFiringStartInLevel4;
}
