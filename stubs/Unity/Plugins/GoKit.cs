// Stand-in for the GoKit tween plug-in. A tween ends at once: Go.to sets the end values of the
// position, local position, rotation and scale properties; a shake returns to where it started.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shake settings are dropped here, so Go.to leaves the target unchanged; in GoKit a shake
/// moves the target while its tween runs.
/// </summary>
public enum GoShakeType { Position, Scale, Eulers }

public enum GoLoopType { RestartFromBeginning, PingPong }

public enum GoEaseType { Linear, SineIn, SineOut, SineInOut, QuadIn, QuadOut, QuadInOut, BackOut, ElasticOut, BounceOut }

public abstract class AbstractGoTween
{
	public float duration;
	public int iterations = 1;
	public GoLoopType loopType;
	public bool isComplete;
}

public class GoTween : AbstractGoTween
{
	public object target;
}

public class GoTweenChain : AbstractGoTween
{
}

public class GoTweenConfig
{
	enum Kind { Position, LocalPosition, Rotation, Scale }

	class Prop
	{
		public Kind kind;
		public Vector3 value;
		public bool relative;
	}

	List<Prop> props = new List<Prop>();
	public int iterations = 1;
	public GoLoopType loopType;
	public GoEaseType easeType;
	public Action<AbstractGoTween> onCompleteHandler;

	GoTweenConfig Add(Kind kind, Vector3 value, bool relative)
	{
		props.Add(new Prop { kind = kind, value = value, relative = relative });
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return Add(Kind.Position, endValue, isRelative);
	}

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		return Add(Kind.LocalPosition, endValue, isRelative);
	}

	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false)
	{
		return Add(Kind.Rotation, endValue, isRelative);
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return Add(Kind.Scale, endValue, isRelative);
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		return this;
	}

	public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}


	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}

	internal void Apply(Transform t)
	{
		if (t == null)
			return;
		foreach (Prop p in props) {
			switch (p.kind) {
			case Kind.Position:
				t.position = p.relative ? t.position + p.value : p.value;
				break;
			case Kind.LocalPosition:
				t.localPosition = p.relative ? t.localPosition + p.value : p.value;
				break;
			case Kind.Rotation:
				t.eulerAngles = p.relative ? t.eulerAngles + p.value : p.value;
				break;
			case Kind.Scale:
				t.localScale = p.relative ? t.localScale + p.value : p.value;
				break;
			}
		}
	}
}

public static class Go
{
	/// <summary>
	/// Sets the end values and calls onComplete before returning, with duration, iterations and
	/// ease having no effect; GoKit's Go.to instead starts a tween that runs over the duration and
	/// completes later.
	/// </summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		Transform t = target as Transform;
		if (t == null && target is Component)
			t = ((Component)target).transform;
		if (t == null && target is GameObject)
			t = ((GameObject)target).transform;
		GoTween tween = new GoTween { target = target, duration = duration, iterations = config.iterations, loopType = config.loopType };
		config.Apply(t);
		tween.isComplete = true;
		if (config.onCompleteHandler != null)
			config.onCompleteHandler(tween);
		return tween;
	}
}

public static class GoKitTweenExtensions
{
	public static GoTween positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().position(endValue, isRelative));
	}

}
