// Replacement for the Orthello 2D framework's tweens: float members of a sprite changed over time, on scaled time.
using System;
using System.Collections.Generic;
using System.Reflection;

public class OTEasing {
	public static readonly OTEasing StrongIn = new OTEasing(t => t * t * t * t * t);
	readonly Func<float, float> ease;

	OTEasing(Func<float, float> ease) {
		this.ease = ease;
	}

	internal float Ease(float t) {
		return ease(t);
	}
}

/// <summary>
/// Starts counting when its first member is given and finishes once every member has reached its end.
/// </summary>
public class OTTween {
	public delegate void TweenDelegate(OTTween tween);
	public TweenDelegate onTweenFinish;
	public OTObject target;
	float duration;
	OTEasing easing;
	float wait;
	float elapsed;
	List<(string name, float from, float to, float delay)> members = new List<(string, float, float, float)>();

	public OTTween(OTObject owner, float duration, OTEasing easing) {
		target = owner;
		this.duration = duration;
		this.easing = easing;
		owner.tweens.Add(this);
	}

	public OTTween(OTObject owner, float duration) : this(owner, duration, null) {
	}

	public void Tween(string name, float from, float to) {
		members.Add((name, from, to, wait));
	}

	public void Wait(float seconds) {
		wait += seconds;
	}

	internal void Step(float deltaTime) {
		if (members.Count == 0) {
			return;
		}
		elapsed += deltaTime;
		bool done = true;
		foreach (var m in members) {
			if (elapsed < m.delay) {
				done = false;
				continue;
			}
			float t = Math.Min(1, (elapsed - m.delay) / duration);
			Set(m.name, m.from + (m.to - m.from) * (easing == null ? t : easing.Ease(t)));
			done &= t >= 1;
		}
		if (done) {
			target.tweens.Remove(this);
			if (onTweenFinish != null) {
				onTweenFinish(this);
			}
		}
	}

	void Set(string name, float value) {
		FieldInfo field = target.GetType().GetField(name);
		if (field != null) {
			field.SetValue(target, value);
		} else {
			target.GetType().GetProperty(name).SetValue(target, value);
		}
	}
}
