// Plain stand-in for DOTween: the shortcuts the game's scripts call set the end value at once, without animating.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease
	{
		InExpo
	}

	public enum LoopType
	{
		Yoyo
	}

	public class Tweener
	{
		/// <summary>
		/// SetEase and SetLoops only return the tweener here, unlike DOTween, which applies the
		/// ease and loop settings to the tween.
		/// </summary>
		public Tweener SetEase(Ease ease)
		{
			return this;
		}

		public Tweener SetLoops(int loops, LoopType loopType)
		{
			return this;
		}

		public Tweener Play()
		{
			return this;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			Color c = target.color;
			c.a = endValue;
			target.color = c;
			return new Tweener();
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			Vector3 p = target.localPosition;
			p.x = endValue;
			target.localPosition = p;
			return new Tweener();
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping)
		{
			Vector3 p = target.localPosition;
			p.y = endValue;
			target.localPosition = p;
			return new Tweener();
		}
	}
}
