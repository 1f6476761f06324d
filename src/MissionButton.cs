/*
 * A button showing one mission's state: label, up to three earned stars, lock icon and energy
 * warning. Start looks up the mission for missionKey and refreshes, unless manualRefresh is set
 * and a caller, as MissionPanel does, passes the Mission to Refresh. Refresh re-checks the lock
 * and shows either a locked, disabled state or an unlocked one that is enabled only while energy
 * is at least 1. The unlocked state is re-applied whenever the game raises onCanPlayChanged. A
 * click selects the mission by key.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class MissionButton : MonoBehaviour 
{
	// money, mid, high, chase, mr.white.
	public GameManager.MissionKeys missionKey;
	
	public GameObject[] stars;
	public GameObject lockIcon;
	public GameObject starContainer;
	
	public UILabel scoreLabel;

    public UILabel levelLabel;
    public GameObject proIcon;
    public GameObject energyShortIcon;

    private Mission linkedMission;
	
	#region MonoBehaviour methods
	/// <summary>
	/// When true, Start skips the lookup and the button stays unfilled until Refresh is called from
	/// outside.
	/// </summary>
	public bool manualRefresh = false;
	
	protected UIButton button;

    private void Start()
    {
        button = GetComponent<UIButton>();
        if (!manualRefresh)
        {
            Mission mission = GameRoot.Game.FindMissionWithKey(missionKey);
            Refresh(mission);
        }
    }
		
	public void Refresh(Mission mission)
	{
        linkedMission = mission;
        // Dropping the handler here also means a button that is now locked stops reacting to
        // energy changes.
        GameRoot.Game.onCanPlayChanged -= HandleOnCanPlayChanged;
        // The key follows the passed mission, so OnClick selects that mission and not the key set
        // in the inspector.
        missionKey = linkedMission.missionKey;
		linkedMission.CheckLocked();

        // Mission01 is never shown locked, whatever CheckLocked reports.
        if (linkedMission.isLocked && linkedMission.missionKey != GameManager.MissionKeys.Mission01)
        {
            LockedState();
        }
        else
        {
            // The subscription of an earlier Refresh was dropped above, so there is only ever one.
            GameRoot.Game.onCanPlayChanged += HandleOnCanPlayChanged;
            UnlockedState();
        }
	}

    private void HandleOnCanPlayChanged()
    {
        UnlockedState();
    }

    private void OnClick()
    {
        GameRoot.Game.SelectMission(missionKey);
    }

	private void UnlockedState()
	{
        int starCount = linkedMission.starCount;

        levelLabel.text = linkedMission.label;
        levelLabel.gameObject.SetActive(true);
		if(starContainer != null)
		{
			// Indexes stars 0 to 2, so the array needs at least three entries. For example,
			// starCount 2 turns on stars 0 and 1 and hides star 2.
			for(int i=0; i<3; i++)
			{
				stars[i].SetActive(i < starCount);
			}
			starContainer.SetActive(true);
		}
		
		lockIcon.SetActive(false);

        if (proIcon != null)
        {
            proIcon.SetActive(false);
        }

        // 1.0 energy is the threshold here. For example, 0.8 shows the energy-short icon and
        // disables the button.
        if (GameRoot.Game.energy >= 1.0f)
        {
            energyShortIcon.SetActive(false);
            GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            energyShortIcon.SetActive(true);
            GetComponent<UIButton>().isEnabled = false;
        }
    }
	
	private void LockedState()
	{
		// The score label is hidden only when there is no star container; otherwise it is left as
		// it is.
		if (starContainer != null)
		{
		    starContainer.SetActive(false);
		}
		else if (scoreLabel != null)
        {
            scoreLabel.gameObject.SetActive(false);
        }

		levelLabel.text = linkedMission.label;
        levelLabel.gameObject.SetActive(false);
        lockIcon.SetActive(true);
        energyShortIcon.SetActive(false);
        GetComponent<UIButton>().isEnabled = false;

        if (proIcon != null)
        {
            proIcon.SetActive(false);
        }
    }

    private void ProState()
    {
        if (starContainer != null)
        {
            starContainer.SetActive(false);
        }
        if (scoreLabel != null)
        {
            scoreLabel.gameObject.SetActive(false);
        }

        lockIcon.SetActive(true);
        levelLabel.text = linkedMission.label;
        levelLabel.gameObject.SetActive(true);
        if (proIcon != null)
        {
            proIcon.SetActive(true);
        }
        GetComponent<UIButton>().isEnabled = false;
    }
	
	private void OnDisable()
	{
		// When GameRoot.instance is null, GameRoot.Game is not touched.
		if(GameRoot.instance != null)
        {
		    GameRoot.Game.onCanPlayChanged -= HandleOnCanPlayChanged;
        }
    }

    private void OnEnable()
    {
        
    }

	#endregion
}
