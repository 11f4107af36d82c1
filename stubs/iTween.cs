// Stand-in for iTween (a Unity asset): MoveTo and ScaleTo tween a GameObject's position or scale, linear or
// easeOutCirc, then send "oncomplete" to "oncompletetarget" (else to the tweened object). Keys match in any case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutCirc }

	bool scale;
	Vector3 from, to;
	float time, elapsed;
	bool circ;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true);

	static void Launch(GameObject target, Hashtable args, bool scale) {
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.from = scale ? target.transform.localScale : target.transform.position;
		tween.to = (Vector3)args[scale ? "scale" : "position"];
		tween.time = Convert.ToSingle(args["time"]);
		tween.circ = args["easetype"]?.ToString() == EaseType.easeOutCirc.ToString();
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"] ?? target;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / time, 1);
		if (circ) t = (float)Math.Sqrt(1 - (t - 1) * (t - 1));
		Vector3 value = from + (to - from) * t;
		if (scale) transform.localScale = value;
		else transform.position = value;
		if (elapsed < time) return;
		gameObject.components.Remove(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}
}
