// Part of the small replacement for the NGUI kit: the tween engine (UITweener) and its tweens.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// Only three easings exist here; NGUI's UITweener also offers EaseOut, EaseInOut and
	/// BounceOut.
	/// </summary>
	public enum Method { Linear, EaseIn, BounceIn }
	public enum Style { Once, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	[HideInInspector] public GameObject eventReceiver;
	[HideInInspector] public string callWhenFinished;

	float factor, dir = 1f, wait;
	bool started;

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started) { started = true; wait = delay; }
		if (wait > 0f) { wait -= dt; return; }
		factor += duration > 0f ? dir * dt / duration : dir;
		if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			dir = -dir;
		}
		if (style == Style.Once && (dir > 0f ? factor >= 1f : factor <= 0f))
		{
			factor = Math.Clamp(factor, 0f, 1f);
			Sample();
			enabled = false;
			// Sends the tweened GameObject as the argument, where NGUI sends the UITweener itself.
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver); // the tweened object, for a receiver that takes it
		}
		else Sample();
	}

	protected void OnDisable() { started = false; }

	void Sample()
	{
		float t = Math.Clamp(factor, 0f, 1f);
		// The eased value goes straight to OnUpdate; NGUI also runs it through the tweener's
		// animationCurve.
		switch (method)
		{
			case Method.EaseIn: t = 1f - MathF.Cos(t * MathF.PI / 2f); break;
			case Method.BounceIn: t = Bounce(t); break;
		}
		OnUpdate(t);
	}

	// The bouncing curve NGUI calls BounceIn: four parabolas of falling height meeting 1 at the end.
	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	protected abstract void OnUpdate(float t);

	public void ResetToBeginning()
	{
		started = false;
		factor = dir < 0f ? 1f : 0f;
		Sample();
	}

	public void Play(bool forward)
	{
		dir = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	// Adds or reuses the tween on go and restarts it forward, once, with no receiver.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		UITweener u = tw;
		u.started = false;
		u.factor = 0f;
		u.dir = 1f;
		u.duration = duration;
		u.style = Style.Once;
		u.eventReceiver = null;
		u.callWhenFinished = null;
		u.enabled = true;
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float t) { transform.localScale = Vector3.Lerp(from, to, t); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return tw;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float t) { transform.localEulerAngles = Vector3.Lerp(from, to, t); }
}

// Tweens the alpha of the object's widget, else of its SpriteRenderer.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	public float value
	{
		get
		{
			UIRect r = GetComponent<UIRect>();
			if (r != null) return r.alpha;
			SpriteRenderer s = GetComponent<SpriteRenderer>();
			return s != null ? s.color.a : 1f;
		}
		set
		{
			UIRect r = GetComponent<UIRect>();
			SpriteRenderer s = GetComponent<SpriteRenderer>();
			if (r != null) r.alpha = value;
			else if (s != null) { Color c = s.color; c.a = value; s.color = c; }
		}
	}

	protected override void OnUpdate(float t) { value = from + (to - from) * t; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		tw.from = tw.value;
		tw.to = alpha;
		return tw;
	}
}

// Tweens the colour of the object's widget.
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	public Color value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color : Color.white;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	protected override void OnUpdate(float t)
	{
		value = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tw = Begin<TweenColor>(go, duration);
		tw.from = tw.value;
		tw.to = color;
		return tw;
	}
}

// Moves the object between two transforms (from null: where it stood), position and scale.
public class TweenTransform : UITweener
{
	public Transform from, to;

	Vector3 startPos, startScale;
	bool cached;

	/// <summary>
	/// Only position and scale move here; NGUI's TweenTransform also turns the rotation toward
	/// to's.
	/// </summary>
	protected override void OnUpdate(float t)
	{
		if (to == null) return;
		Transform me = transform;
		if (!cached) { cached = true; startPos = me.position; startScale = me.localScale; }
		me.position = Vector3.Lerp(from != null ? from.position : startPos, to.position, t);
		me.localScale = Vector3.Lerp(from != null ? from.localScale : startScale, to.localScale, t);
	}
}
