// Stand-in for GoKit, the tween library, with only the members that the game calls. The tweens run
// from a MonoBehaviour that Go makes for itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum EaseType {
	ElasticOut
}

public class AbstractTween {
}

public class TweenConfig {
	internal Dictionary<string, float> floatProperties = new Dictionary<string, float>();
	internal EaseType easeType;
	internal Action<AbstractTween> completeHandler;

	public TweenConfig floatProp (string propertyName, float endValue) {
		floatProperties[propertyName] = endValue;
		return this;
	}

	public TweenConfig setEaseType (EaseType easeType) {
		this.easeType = easeType;
		return this;
	}

	public TweenConfig onComplete (Action<AbstractTween> onComplete) {
		completeHandler = onComplete;
		return this;
	}
}

/// <summary>
/// Moves the target's float properties from where they were when it began to their end values.
/// </summary>
public class Tween : AbstractTween {
	protected object _target;
	protected float _duration;
	protected float _elapsed;
	protected TweenConfig _config;
	protected Dictionary<string, float> _startValues = new Dictionary<string, float>();

	public Tween (object target, float duration, TweenConfig config) {
		_target = target;
		_duration = duration;
		_config = config;
		foreach (string name in config.floatProperties.Keys) {
			_startValues[name] = (float)Property(name).GetValue(target);
		}
	}

	PropertyInfo Property (string name) {
		return _target.GetType().GetProperty(name);
	}

	/// <summary>
	/// Returns true once the tween has ended.
	/// </summary>
	internal bool Advance (float deltaTime) {
		_elapsed += deltaTime;
		float t = Math.Min(_elapsed / _duration, 1);
		// ElasticOut overshoots the end value and swings back onto it.
		float eased = t == 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
		foreach (KeyValuePair<string, float> end in _config.floatProperties) {
			float start = _startValues[end.Key];
			Property(end.Key).SetValue(_target, start + (end.Value - start) * eased);
		}
		if (t < 1) return false;
		if (_config.completeHandler != null) _config.completeHandler(this);
		return true;
	}
}

public class Go : MonoBehaviour {
	protected static Go _instance;
	protected List<Tween> _tweens = new List<Tween>();

	public static Tween to (object target, float duration, TweenConfig config) {
		if (!_instance) _instance = new GameObject("GoKit").AddComponent<Go>();
		Tween tween = new Tween(target, duration, config);
		_instance._tweens.Add(tween);
		return tween;
	}

	public void Update () {
		foreach (Tween tween in _tweens.ToArray()) {
			if (tween.Advance(Time.deltaTime)) _tweens.Remove(tween);
		}
	}
}
