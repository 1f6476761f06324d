/*
 * Shows progress toward an ability reward as a filling icon and a percentage. UpdateData picks the
 * icon for the ability and resets progress to zero with a new target. Update then eases progress
 * up to the target and, on reaching exactly 1, shows the complete animation. ShowComplete raises
 * the target to 1, optionally jumping there at once.
 */
using UnityEngine;

public class RegalPanel : MonoBehaviour 
{
	
	[System.Serializable()]
	public class AbilityIconBinding
	{
		public GameManager.PlayerAbilities ability;
		
		public UISprite icon;
	}
	
	public AbilityIconBinding[] regalIconsBinding;
	
	public UILabel progressLabel;
	
	private float progress = 0;
	private float targetProgress = 0;
	
	private UISprite activeRegalIcon;

    public GameObject completeAnimation;
	
	public void UpdateData(GameManager.PlayerAbilities ability, float newProgress)
	{
		// Only the matching icon stays active; with no match, activeRegalIcon keeps its previous
		// value.
		foreach(AbilityIconBinding binding in regalIconsBinding)
		{
			if (binding.ability == ability)
			{
				binding.icon.gameObject.SetActive(true);
				binding.icon.fillAmount = 0;
				activeRegalIcon = binding.icon;
			}
            else
            {
                binding.icon.gameObject.SetActive(false);
            }
		}
		
		progress = 0;
		targetProgress = newProgress;
		
		progressLabel.text = "0%";
        completeAnimation.SetActive(false);
	}
	
	private void Update()
	{
		if(progress < targetProgress)
		{
			// Speed per second is half the remaining distance to 1, but at least 0.1. From 0 it
			// starts at 0.5 per second, and near 1 it runs at 0.1.
			progress += Mathf.Max(0.1f, (1-progress)/2) * Time.deltaTime;
			progress = Mathf.Min(targetProgress, progress);
			progressLabel.text = Mathf.RoundToInt(progress*100).ToString("N0") + "%";
			activeRegalIcon.fillAmount = progress;
		}
		
		// Reached only when the target is 1, since progress is clamped to the target above; the
		// complete state is then re-applied every frame.
		if(progress == 1)
		{
			activeRegalIcon.fillAmount = 1;
			progressLabel.text = string.Empty;
            completeAnimation.SetActive(true);
		}
	}

    public void ShowComplete(bool instant = false)
    {
        targetProgress = 1;
        // With instant, the fill jumps to full on the next Update with no percentage animation.
        if (instant)
        {
            progress = 1;
        }
    }
}
