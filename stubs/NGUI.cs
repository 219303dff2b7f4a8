// Stand-in for the NGUI user-interface kit, outside code that is not here: widgets that hold their
// text, sprite and colour, AddChild, and tweeners that really play and call back when they end.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get => color.a;
		set => color.a = value;
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public static class NGUITools
{
	/// <summary>Clones the prefab as a child of the parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Engine.Clone(prefab);
		child.transform.parent = parent.transform;
		child.layer = parent.layer;
		return child;
	}
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	EventDelegate(Callback callback) { this.callback = callback; }

	public static void Add(List<EventDelegate> list, Callback callback) => list.Add(new EventDelegate(callback));

	internal void Execute() => callback();
}

/// <summary>Plays while enabled and stops at its end, then calls back.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseOut }

	public float duration = 1;
	public Method method;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;

	protected abstract void OnUpdate(float factor);

	protected void Play()
	{
		factor = 0;
		enabled = true;
	}

	protected void Update()
	{
		factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
		OnUpdate(method == Method.EaseOut ? 1 - (1 - factor) * (1 - factor) : factor);
		if (factor < 1) return;
		enabled = false;
		foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
		if (eventReceiver != null && callWhenFinished != null) eventReceiver.SendMessage(callWhenFinished);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * factor;
	}

	/// <summary>Adds or reuses the tweener and plays it from the current alpha.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1;
		tween.to = alpha;
		tween.duration = duration;
		tween.Play();
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);

	/// <summary>Adds or reuses the tweener and plays it from the current position.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.Play();
		return tween;
	}
}
