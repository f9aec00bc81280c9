// Stand-in for the DOTween plug-in (namespace DG.Tweening). Every tween ends at once: the target gets
// its end value when the tween is made, and OnComplete calls its callback straight away, because src
// adds OnComplete after the tween is made. A tween killed without completing first never calls it.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	class CoreMarker { }
}

namespace DG.Tweening.Plugins
{
	class PluginsMarker { }
}

namespace DG.Tweening.Plugins.Options
{
	class OptionsMarker { }
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InBack, OutBack, InOutBack, InElastic, OutElastic, InOutElastic, InBounce, OutBounce, InOutBounce
	}

	public enum PathType { Linear, CatmullRom }

	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

	public enum LoopType { Restart, Yoyo, Incremental }

	public class Tween
	{
		public object id;
		public object target;
		public int loops = 1;
		public LoopType loopType;
		public Ease easeType;
		public float delay;
		public float duration;
		// Killed before it completed: OnComplete callbacks are not called.
		public bool killed;

		internal Tween()
		{
			easeType = DOTween.defaultEaseType;
		}
	}

	public class Tweener : Tween
	{
	}

	public class Sequence : Tween
	{
	}

	public static class DOTween
	{
		public static Ease defaultEaseType = Ease.OutQuad;

		// Every tween is complete when made, so Complete only reports how many tweens carry the id or
		// target; Kill forgets them.
		static List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween t)
		{
			tweens.Add(t);
			if (tweens.Count > 200)
				tweens.RemoveRange(0, 100);
		}

		static bool Matches(Tween t, object targetOrId)
		{
			return Equals(t.id, targetOrId) || (t.target != null && Equals(t.target, targetOrId));
		}

		public static int Complete(object targetOrId, bool withCallbacks = false)
		{
			return tweens.FindAll(t => Matches(t, targetOrId)).Count;
		}

		public static int CompleteAll(bool withCallbacks = false)
		{
			return tweens.Count;
		}

		/// <summary>
		/// Kill ignores complete here. In DOTween, complete true first completes the tweens, which
		/// calls their OnComplete callbacks, and then kills them. This stub only marks them killed
		/// and drops them.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			return tweens.RemoveAll(t => Matches(t, targetOrId) && (t.killed = true));
		}

		/// <summary>
		/// complete is ignored here as well, unlike DOTween, which completes each tween before
		/// killing it when complete is true.
		/// </summary>
		public static int KillAll(bool complete = false)
		{
			int n = tweens.Count;
			foreach (Tween t in tweens)
				t.killed = true;
			tweens.Clear();
			return n;
		}
	}

	public static class ShortcutExtensions
	{
		static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
		}

		static Tweener Make(Component target, float duration)
		{
			Tweener t = new Tweener();
			t.target = target;
			t.duration = duration;
			DOTween.Add(t);
			return t;
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			target.position = Snap(endValue, snapping);
			return Make(target, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			target.localPosition = Snap(endValue, snapping);
			return Make(target, duration);
		}



		// A punch returns to where it started.
		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			return Make(target, duration);
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Make(target, duration);
		}

		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			if (path != null && path.Length > 0)
				target.position = path[path.Length - 1];
			return Make(target, duration);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (!t.killed && action != null)
				action();
			return t;
		}

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.easeType = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}
	}
}
