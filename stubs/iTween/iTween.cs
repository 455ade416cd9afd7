// Stand-in for the iTween tween library, which no registry serves: a small working replacement
// with the calls that the game makes. A tween is a component on its object that runs over frames;
// a new tween replaces the running tween of the same kind on that object, starting from where it is.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs each tween as a component whose Update lerps position, rotation or alpha along one of four
/// ease curves, and a new tween reuses the component of the same kind.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { linear, easeOutExpo, easeOutBack, easeInOutBounce }

	string kind;
	Vector3 from, to;
	float time, elapsed;
	bool back;
	LoopType loopType;
	EaseType easeType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// An odd count drops the last argument here without a word, whereas iTween logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Begin(target, "fade", new Vector3(Color(target).a, 0, 0), new Vector3((float)args["alpha"], 0, 0), args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Begin(target, "rotate", target.transform.eulerAngles, (Vector3)args["rotation"], args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Begin(target, "move", target.transform.position, position, Hash("time", time));
	}

	static void Begin(GameObject target, string kind, Vector3 from, Vector3 to, Hashtable args)
	{
		iTween tween = null;
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.kind == kind) tween = t;
		if (tween == null) tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		// Only time, looptype and easetype are read here, whereas iTween also honours keys such as
		// delay and oncomplete.
		tween.time = args.ContainsKey("time") ? (float)args["time"] : 1f;
		tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.elapsed = 0;
		tween.back = false;
	}

	static Color Color(GameObject target)
	{
		SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
		if (sprite) return sprite.color;
		TextMesh text = target.GetComponent<TextMesh>();
		return text ? text.color : UnityEngine.Color.white;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp(elapsed / time, 0, 1);
		Vector3 value = Vector3.Lerp(from, to, Ease(back ? 1 - t : t));
		if (kind == "move") transform.position = value;
		else if (kind == "rotate") transform.rotation = Quaternion.Euler(value);
		else {
			Color c = Color(gameObject);
			c.a = value.x;
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (sprite) sprite.color = c;
			else if (GetComponent<TextMesh>()) GetComponent<TextMesh>().color = c;
		}
		if (t < 1) return;
		if (loopType == LoopType.none) Destroy(this);
		elapsed = 0;
		if (loopType == LoopType.pingPong) back = !back;
	}

	float Ease(float t)
	{
		switch (easeType) {
		case EaseType.easeOutExpo:
			return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		case EaseType.easeOutBack:
			const float s = 1.70158f;
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		case EaseType.easeInOutBounce:
			return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
		default:
			return t;
		}
	}

	// The bounce out curve: four falling parabolas that meet 1 at their tops.
	static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d) return n * t * t;
		if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
