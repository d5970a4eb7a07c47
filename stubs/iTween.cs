// Small working replacement for the iTween library, not iTween itself: only the calls this project makes,
// written from its callers. Each tween is a script added to its object and run by the engine's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	bool fade, begun;
	float start;
	Vector3 from;
	float fromAlpha;

	public static Hashtable Hash(params object[] pairs) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
		return hash;
	}

	// moves the object on the axes given ("x", "y", "z") over "time" seconds after "delay" seconds
	public static void MoveTo(GameObject target, Hashtable args) => Tween(target, args, false);

	// takes the alpha of the object's GUITexture to "alpha" (or "a")
	public static void FadeTo(GameObject target, Hashtable args) => Tween(target, args, true);

	// sets the alpha at once to the value given and takes it back to what it was
	public static void FadeFrom(GameObject target, Hashtable args) {
		GUITexture texture = target.GetComponent<GUITexture>();
		Hashtable back = new Hashtable(args);
		back.Remove("a");
		back["alpha"] = texture.color.a;
		texture.color.a = Alpha(args);
		FadeTo(target, back);
	}

	static void Tween(GameObject target, Hashtable args, bool fade) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.fade = fade;
		tween.start = Time.time + Get(args, "delay", 0);
	}

	static float Get(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	static float Alpha(Hashtable args) => Get(args, "alpha", Get(args, "a", 0));

	// ends exactly on the target: from * 0 + to * 1
	static float Lerp(float from, float to, float t) => from * (1 - t) + to * t;

	void Update() {
		if (Time.time < start) return;
		GUITexture texture = GetComponent<GUITexture>();
		if (!begun) {
			begun = true;
			from = transform.position;
			if (fade) fromAlpha = texture.color.a;
		}
		float t = Math.Min(1, (Time.time - start) / Get(args, "time", 1));
		if (fade) {
			texture.color.a = Lerp(fromAlpha, Alpha(args), t);
		} else {
			transform.position = new Vector3(Lerp(from.x, Get(args, "x", from.x), t), Lerp(from.y, Get(args, "y", from.y), t), Lerp(from.z, Get(args, "z", from.z), t));
		}
		if (t >= 1) enabled = false;
	}
}
