/*
 * Pauses the game while the hint panel is up. Time.timeScale is saved and set to zero when the
 * show completes, and restored when the hide completes.
 */
using UnityEngine;

public class HintBox : MenuPanel 
{
	public UILabel titleLabel;
	public UILabel hintLabel;
	
	private float timeScale;
	
	public void OnHintClose()
	{
		GameRoot.UI.CloseHint();
	}

	protected override void OnShowComplete ()
	{
		base.OnShowComplete ();
		timeScale = Time.timeScale;
		Time.timeScale = 0.0f;
	}

	protected override void OnHideComplete ()
	{
		base.OnHideComplete ();
		Time.timeScale = timeScale;
	}
}
