// Stand-in for the iTween tweening package, which cannot be had here: a small working replacement
// with the members that src/ calls. MoveTo really moves the object to the position over the time,
// with the easeInOutBack easing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInOutBack }

	Vector3 from, to;
	float time, elapsed;
	bool isLocal;

	public static Hashtable Hash(params object[] pairs) {
		var hash = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.isLocal = args["isLocal"] is true;
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = Convert.ToSingle(args["time"]);
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Math.Min(1, elapsed / time), s = 1.70158f * 1.525f, e;
		// easeInOutBack: overshoots a little at both ends.
		t *= 2;
		if (t < 1) e = 0.5f * t * t * ((s + 1) * t - s);
		else { t -= 2; e = 0.5f * (t * t * ((s + 1) * t + s) + 2); }
		var p = from + (to - from) * e;
		if (isLocal) transform.localPosition = p; else transform.position = p;
		if (elapsed >= time) Destroy(this);
	}
}
