// Stand-in for the NGUI library: UITweener (linear, on real time as NGUI tweens ignore timeScale) and TweenPosition.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor, mAmountPerDelta = 1f, mStartTime, mLast;
	bool mStarted;

	public Direction direction { get { return mAmountPerDelta < 0f ? Direction.Reverse : Direction.Forward; } }

	// The delay counts again each time the tween is enabled.
	void OnDisable() { mStarted = false; }

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		if (!mStarted) { mStarted = true; mStartTime = now + delay; mLast = now; }
		float delta = now - Mathf.Max(mLast, mStartTime);
		mLast = now;
		if (now < mStartTime) return;

		mFactor += duration > 0f ? mAmountPerDelta * delta / duration : mAmountPerDelta * 1000f;
		if (mAmountPerDelta > 0f ? mFactor < 1f : mFactor > 0f) { Sample(mFactor, false); return; }

		Sample(mFactor, true);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	/// <summary>Also moves the tween's progress there, so a following Play runs on from this factor.</summary>
	public void Sample(float factor, bool isFinished)
	{
		mFactor = Mathf.Clamp01(factor);
		OnUpdate(mFactor, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mAmountPerDelta = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void AddOnFinished(EventDelegate.Callback del) { onFinished.Add(new EventDelegate(del)); }
}

// Nothing sets a from or to position, so the tween only keeps time and reports the end.
public class TweenPosition : UITweener
{
	protected override void OnUpdate(float factor, bool isFinished) { }
}
