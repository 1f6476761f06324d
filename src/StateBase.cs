/*
 * Base component for a game state: on enable it loads scene 0 when no GameRoot instance exists
 * (unless the check is disabled), on Start it registers itself with GameRoot.SetState, and
 * EnterState and LeaveState keep the active flag.
 */
using UnityEngine;

public class StateBase : MonoBehaviour {
	public StateEnum stateType;
	public UIRoot stateUI;
	public bool disableGameRootCheck;
	public bool applyOnStart=true;
	bool _isActive;

	void OnEnable()
	{
		if(GameRoot.instance==null && !disableGameRootCheck){
			Debug.LogWarning("AUTOMATIC SWITCH TO FIRST SCENE");
			Application.LoadLevel(0);
		}
	}

	void Start()
	{
		if(applyOnStart && GameRoot.instance!=null){
			GameRoot.SetState(this);
		}
	}

	public virtual void EnterState()
	{
		_isActive = true;
	}

	public virtual void LeaveState()
	{
		_isActive = false;
	}

	public bool isActive{
		get{return _isActive;}
	}
}
