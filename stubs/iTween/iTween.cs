// Stand-in for iTween (tweening plug-in): MoveTo moves an object to "position" over "time" seconds, frame by frame, eased by "easetype".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInCubic, easeInElastic, easeInOutElastic }

	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;
	EaseType easeType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// A newer move on the same object replaces an older one.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			old.enabled = false;
			Destroy(old);
		}
		iTween tw = target.AddComponent<iTween>();
		// Only position, time and easetype are read, and all other keys are ignored. A missing
		// time converts to 0, so the object jumps to the target on its first Update. A missing or
		// string easetype fails the cast. iTween falls back to defaults in both cases.
		tw.to = (Vector3)args["position"];
		tw.time = Convert.ToSingle(args["time"]);
		tw.easeType = (EaseType)args["easetype"];
	}

	void Start()
	{
		from = transform.position;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time)
		{
			transform.position = to;
			enabled = false;
			Destroy(this);
			return;
		}
		float e = Ease(elapsed / time);
		transform.position = from + (to - from) * e;
	}

	float Ease(float v)
	{
		const float p = 0.3f, s = p / 4f;
		switch (easeType)
		{
			case EaseType.easeInCubic: return v * v * v;
			case EaseType.easeInElastic:
				if (v == 0f) return 0f;
				v -= 1f;
				return -(MathF.Pow(2f, 10f * v) * MathF.Sin((v - s) * (2f * MathF.PI) / p));
			default: // easeInOutElastic
				if (v == 0f) return 0f;
				v = v * 2f - 1f;
				if (v < 0f) return -0.5f * MathF.Pow(2f, 10f * v) * MathF.Sin((v - s) * (2f * MathF.PI) / p);
				return MathF.Pow(2f, -10f * v) * MathF.Sin((v - s) * (2f * MathF.PI) / p) * 0.5f + 1f;
		}
	}
}
