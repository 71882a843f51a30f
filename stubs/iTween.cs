// Stand-in for the iTween tween library: only the calls that the game's scripts make. A tween is a
// component of the object it moves, and runs in game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutElastic }

	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// the object's x and y scale reach the given "x" and "y" over "time" seconds; a new call replaces the last
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = new Vector3((float)args["x"], (float)args["y"], tween.from.z);
		tween.time = (float)args["time"];
		tween.elapsed = 0;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float done = Math.Min(1, elapsed / time);
		transform.localScale = from + (to - from) * done;
		if (done >= 1) Destroy(this);
	}

	// the point that far along the path: 0 its first node, 1 its last, straight segments by length
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		float length = 0;
		for (int i = 1; i < path.Length; i++) length += (path[i].position - path[i - 1].position).magnitude;
		float left = Math.Clamp(percent, 0, 1) * length;
		for (int i = 1; i < path.Length; i++)
		{
			Vector3 segment = path[i].position - path[i - 1].position;
			if (left <= segment.magnitude && segment.magnitude > 0) return path[i - 1].position + segment * (left / segment.magnitude);
			left -= segment.magnitude;
		}
		return path[path.Length - 1].position;
	}

	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}
}
