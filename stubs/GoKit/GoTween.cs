// Stand-in for GoKit's AbstractGoTween, GoTween, GoEaseType and the Transform extension localPositionTo: timed, eased property tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these seven ease types exist in this stub, while GoKit's GoEaseType has in, out and in-out
/// forms of many more curves.
/// </summary>
public enum GoEaseType { Linear, SineInOut, ExpoOut, ExpoInOut, ElasticOut, ElasticInOut, BounceOut }

public abstract class AbstractGoTween {
	public bool autoRemoveOnComplete = true;
	public float totalElapsedTime { get; private set; }
	internal object target;
	internal bool running = true;
	protected float duration, delay, delayLeft;
	protected GoEaseType easeType;
	protected Action<AbstractGoTween> onComplete;
	bool reversed;

	public void playForward() {
		reversed = false;
		running = true;
	}

	public void playBackwards() {
		reversed = true;
		running = true;
	}

	public void restart(bool skipDelay = true) {
		delayLeft = skipDelay ? 0 : delay;
		goToAndPlay(0);
		playForward();
	}

	public void goToAndPlay(float time) {
		totalElapsedTime = Mathf.Clamp(time, 0, duration);
		Apply();
		running = true;
	}

	public void setOnCompleteHandler(Action<AbstractGoTween> handler) {
		onComplete = handler;
	}

	// Advances by dt; true when the tween reaches its end in the direction it plays.
	internal bool update(float dt) {
		if (!running) {
			return false;
		}
		if (delayLeft > 0) {
			delayLeft -= dt;
			if (delayLeft > 0) {
				return false;
			}
			dt = -delayLeft;
			delayLeft = 0;
		}
		totalElapsedTime = Mathf.Clamp(totalElapsedTime + (reversed ? -dt : dt), 0, duration);
		Apply();
		if (totalElapsedTime != (reversed ? 0 : duration)) {
			return false;
		}
		// Reaching the end always stops a tween here, while GoKit's tweens can also repeat through
		// iterations and loop types.
		running = false;
		if (onComplete != null) onComplete(this);
		return true;
	}

	void Apply() {
		apply(Ease(easeType, duration > 0 ? totalElapsedTime / duration : 1));
	}

	protected abstract void apply(float factor);

	static float Ease(GoEaseType type, float t) {
		const float pi = Mathf.PI;
		switch (type) {
		case GoEaseType.SineInOut:
			return -0.5f * (Mathf.Cos(pi * t) - 1);
		case GoEaseType.ExpoOut:
			return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
		case GoEaseType.ExpoInOut:
			if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
			return t < 0.5f ? 0.5f * Mathf.Pow(2, 20 * t - 10) : 1 - 0.5f * Mathf.Pow(2, 10 - 20 * t);
		case GoEaseType.ElasticOut:
			if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
			return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * pi / 0.3f) + 1;
		case GoEaseType.ElasticInOut:
			if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
			float u = 2 * t - 1, s = Mathf.Sin((u - 0.1125f) * 2 * pi / 0.45f);
			return u < 0 ? -0.5f * Mathf.Pow(2, 10 * u) * s : 0.5f * Mathf.Pow(2, -10 * u) * s + 1;
		case GoEaseType.BounceOut:
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		default:
			return t;
		}
	}
}

public class GoTween : AbstractGoTween {
	List<Func<object, Action<float>>> properties;
	List<Action<float>> setters;

	public GoTween(object target, float duration, GoTweenConfig config) {
		this.target = target;
		this.duration = duration;
		delayLeft = delay = config.delay;
		easeType = config.easeType;
		onComplete = config.complete;
		properties = config.properties;
	}

	// Start values are taken when the tween first moves its target.
	protected override void apply(float factor) {
		if (setters == null) {
			setters = properties.ConvertAll(p => p(target));
		}
		foreach (Action<float> set in setters) {
			set(factor);
		}
	}
}

public static class GoKitTweenExtensions {
	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false) {
		return Go.to(self, duration, new GoTweenConfig().localPosition(endValue, isRelative));
	}
}
