/*
 * An empty component: it adds nothing to the object it is on.
 */
using UnityEngine;

public class GunHanddle : MonoBehaviour {
}
