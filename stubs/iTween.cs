// Stand-in for the iTween animation library: a small working replacement with the calls the game
// makes. Tweens run linearly; the ease type is accepted and not applied.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInExpo, easeOutExpo, easeInOutExpo }

	enum Kind { Move, Rotate, Shake }

	Kind kind;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves to "position" over "time"; a new MoveTo replaces the running one.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Begin(target, Kind.Move, target.transform.position, (Vector3)args["position"], (float)args["time"]);
	}

	/// <summary>Turns from the "rotation" euler angles back to the current rotation over "time".</summary>
	public static void RotateFrom(GameObject target, Hashtable args)
	{
		Vector3 current = target.transform.rotation.eulerAngles;
		target.transform.rotation = Quaternion.Euler((Vector3)args["rotation"]);
		Begin(target, Kind.Rotate, (Vector3)args["rotation"], current, (float)args["time"]);
	}

	/// <summary>Jiggles by up to amount for time seconds, then puts the object back.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Begin(target, Kind.Shake, target.transform.position, amount, time);
	}

	static void Begin(GameObject target, Kind kind, Vector3 from, Vector3 to, float time)
	{
		foreach (iTween running in target.components.OfType<iTween>().Where(t => t.kind == kind).ToArray())
			running.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = kind == Kind.Shake ? target.transform.position : from;
		tween.to = to;
		tween.time = time;
	}

	void Finish()
	{
		if (kind == Kind.Shake) transform.position = from;
		Destroy(this);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Min(1, elapsed / time) : 1;
		if (kind == Kind.Move) transform.position = from + (to - from) * t;
		if (kind == Kind.Rotate) transform.rotation = Quaternion.Euler(from + (to - from) * t);
		if (kind == Kind.Shake)
			transform.position = from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z));
		if (t >= 1) Finish();
	}
}
