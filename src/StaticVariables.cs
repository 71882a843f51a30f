/*
 * A plain class, not a component, holding one static GameObject reference.
 */
using UnityEngine;

public class StaticVariables {
	public static GameObject lastTransformPosition;
}
