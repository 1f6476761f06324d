// Stand-in for the NGUI library: widgets, panels, root, camera and the button/toggle/slider controls (no drawing).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();

	[SerializeField] int mWidth = 100, mHeight = 100;

	public Color color = Color.white;

	/// <summary>Anchored on both sides (to the same target), the width is the span between the anchors.</summary>
	public int width
	{
		get { return leftAnchor.target != null && rightAnchor.target != null ? rightAnchor.absolute - leftAnchor.absolute : mWidth; }
	}

	public int height { get { return mHeight; } }

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
}

public class UISprite : UIWidget
{
	[SerializeField] float mFill = 1f;

	public string spriteName;

	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	/// <summary>The touch being handled (-1 the left mouse button); the host only sends mouse-like taps, so it stays -1.</summary>
	public static int currentTouchID = -1;
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Pressed, Disabled }

	public State state { get; set; }

	// NGUI's UICamera sends OnPress(true) on touch down and OnPress(false) on release.
	protected virtual void OnPress(bool isPressed)
	{
		if (state != State.Disabled) state = isPressed ? State.Pressed : State.Normal;
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Like NGUI, a disabled button turns its collider off (so taps miss it) or, without one, the component.</summary>
	public bool isEnabled
	{
		get { return enabled && (collider == null || collider.enabled); }
		set
		{
			if (collider != null) collider.enabled = value; else enabled = value;
			state = value ? State.Normal : State.Disabled;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}
