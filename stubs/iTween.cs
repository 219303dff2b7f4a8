// Stand-in for the iTween tween library, outside code that is not here: MoveTo, MoveBy, RotateBy and
// ScaleTo with the keys the game passes. A tween runs linearly over "time", lands exactly on its
// end value, then sends "oncomplete" to the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Rotate, Scale }

	Kind kind;
	Vector3 from, to;
	Quaternion startRotation;
	float time, elapsed;
	string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>To a world position, or to the axes given as "x", "y", "z".</summary>
	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, false);

	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, true);

	/// <summary>By whole turns about each local axis: "x" .25 is a quarter turn.</summary>
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate, true);

	/// <summary>To a scale, or to the axes given as "x", "y", "z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, false);

	static void Launch(GameObject target, Hashtable args, Kind kind, bool relative)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.oncomplete = args["oncomplete"] as string;
		tween.startRotation = target.transform.localRotation;
		tween.from = kind == Kind.Scale ? target.transform.localScale : target.transform.position;
		Vector3 v = args["position"] is Vector3 p ? p : relative ? Vector3.zero : tween.from;
		tween.to = new Vector3(Axis(args, "x", v.x), Axis(args, "y", v.y), Axis(args, "z", v.z));
		if (relative && kind == Kind.Move) tween.to = tween.from + tween.to;
	}

	static float Axis(Hashtable args, string key, float value) =>
		args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / time);
		if (kind == Kind.Scale) transform.localScale = Vector3.Lerp(from, to, t);
		else if (kind == Kind.Move) transform.position = Vector3.Lerp(from, to, t);
		else transform.localRotation = startRotation * Quaternion.Euler(to.x * 360 * t, to.y * 360 * t, to.z * 360 * t);
		if (t < 1) return;
		enabled = false;
		if (oncomplete != null) gameObject.SendMessage(oncomplete);
	}
}
