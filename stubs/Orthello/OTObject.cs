// Replacement for the Orthello 2D framework: sprites, text, frame animation, tweens and pointer callbacks.
// A sprite's box is its world position plus or minus half its world scale (its size in pixels).
using System;
using System.Collections.Generic;
using UnityEngine;

public class OTObject : MonoBehaviour {
	public delegate void ObjectDelegate(OTObject owner);
	public int depth;
	internal List<OTTween> tweens = new List<OTTween>();
	Component callbackTarget;
	bool pointerInside;

	public Vector2 position {
		get { return transform.localPosition; }
		set { transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z); }
	}

	/// <summary>
	/// Nothing is cached between frames here, so there is nothing to bring up to date.
	/// </summary>
	public void ForceUpdate() {
	}

	public void InitCallBacks(Component target) {
		callbackTarget = target;
	}

	protected virtual void Update() {
		foreach (OTTween tween in tweens.ToArray()) {
			tween.Step(Time.deltaTime);
		}
		if (callbackTarget) {
			Vector3 pointer = Input.mousePosition, centre = transform.position, size = transform.lossyScale;
			bool inside = Math.Abs(pointer.x - centre.x) <= size.x / 2 && Math.Abs(pointer.y - centre.y) <= size.y / 2;
			if (inside != pointerInside) {
				pointerInside = inside;
				callbackTarget.SendMessage(inside ? "onMouseEnterOT" : "onMouseExitOT", this);
			}
			if (inside && (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))) {
				callbackTarget.SendMessage("OnInput", this);
			}
		}
	}
}

public class OTSprite : OTObject {
	public float alpha = 1;
	public Texture texture;
	[SerializeField]
	int frame;

	public virtual int frameIndex {
		get { return frame; }
		set { frame = value; }
	}
}

public class OTTextSprite : OTSprite {
	public string text;
}

public class OTFrameset {
	public string name;
	public int startFrame;
	public int frameCount;
	public float framesPerSecond;

	public OTFrameset(string name, int startFrame, int frameCount, float framesPerSecond) {
		this.name = name;
		this.startFrame = startFrame;
		this.frameCount = frameCount;
		this.framesPerSecond = framesPerSecond;
	}
}

/// <summary>
/// Plays its start frameset in a loop, or once when its object is to go at the end of a single play.
/// </summary>
public class OTAnimatingSprite : OTSprite {
	public OTFrameset[] framesets;
	public string startFrameset;
	public bool destroyWhenFinished;
	public ObjectDelegate onAnimationFinish;
	OTFrameset current;
	float time;
	bool looping;
	bool playing;

	void Awake() {
		if (startFrameset != null) {
			Play(startFrameset, !destroyWhenFinished);
		}
	}

	public string animationFrameset {
		get { return current == null ? null : current.name; }
		set { PlayLoop(value); }
	}

	public bool isPlaying {
		get { return playing; }
	}

	public override int frameIndex {
		get {
			if (current == null) {
				return base.frameIndex;
			}
			int step = (int)(time * current.framesPerSecond + 0.001f);
			return current.startFrame + (looping ? step % current.frameCount : Math.Min(step, current.frameCount - 1));
		}
		set {
			if (current == null) {
				base.frameIndex = value;
			} else {
				time = (value - current.startFrame) / current.framesPerSecond;
			}
		}
	}

	public void PlayLoop(string name) {
		Play(name, true);
	}

	public void PlayOnce(string name) {
		Play(name, false);
	}

	void Play(string name, bool loop) {
		current = Array.Find(framesets, f => f.name == name);
		time = 0;
		looping = loop;
		playing = true;
	}

	public void Pauze() {
		playing = false;
	}

	public void Play() {
		playing = true;
	}

	protected override void Update() {
		base.Update();
		if (!playing || current == null) {
			return;
		}
		time += Time.deltaTime;
		if (!looping && time * current.framesPerSecond >= current.frameCount) {
			time = (current.frameCount - 1) / current.framesPerSecond;
			playing = false;
			if (onAnimationFinish != null) {
				onAnimationFinish(this);
			}
			if (destroyWhenFinished) {
				Destroy(gameObject);
			}
		}
	}
}
