using UnityEngine;

/// <summary>
/// One step of a mission: activate amount scoring objects of targetType. Tasks are the child
/// components of their Mission and run one after another.
/// </summary>
public class Task : MonoBehaviour
{
	public delegate void TaskEventDelegate( Task task );
	public delegate void TaskProgressDelegate( Task task, int progress, int total );

	public event TaskEventDelegate onTaskActivated;
	public event TaskProgressDelegate onTaskProgress;
	public event TaskProgressDelegate onTaskComplete;

	public ScoringObjectType targetType;
	public int amount = 1;
	public string taskLabel;
	public string hintText;

	public int progress { get; private set; }

	public bool complete
	{
		get { return progress >= amount; }
	}

	public void ResetTask()
	{
		progress = 0;
	}

	public void Activate()
	{
		Debug.Log( "Task > activated: " + taskLabel );
		if( onTaskActivated != null ) onTaskActivated( this );
	}

	/// <summary>
	/// One activation of the target type; with Config.Debug_FastTaskComplete the first step
	/// completes the task.
	/// </summary>
	public void Step()
	{
		if( complete ) return;

		progress = Config.Debug_FastTaskComplete ? amount : progress + 1;

		if( complete )
		{
			Debug.Log( "Task > complete: " + taskLabel );
			if( onTaskComplete != null ) onTaskComplete( this, progress, amount );
		}
		else if( onTaskProgress != null )
		{
			onTaskProgress( this, progress, amount );
		}
	}

	public string GetStringData()
	{
		return taskLabel;
	}

	public string GetIconName()
	{
		return System.Enum.GetName( typeof( ScoringObjectType ), targetType );
	}
}
