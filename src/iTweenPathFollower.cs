/*
 * On Start, sends this object along the referenced iTween path in a looping move. The duration is
 * followTime, or in Speed mode the path's polyline length divided by followSpeed.
 */
using UnityEngine;

public class iTweenPathFollower : MonoBehaviour {
	
	public enum FollowType{
		Speed,
		Time
	};
	
	public float followSpeed = 0;
	public iTweenPath pathRef = null;
	public float followTime = 1;
	public FollowType followType = FollowType.Time;
	public iTween.EaseType easing = iTween.EaseType.easeInSine;
	public bool orientToPath = true;
	
	// Use this for initialization
	void Start () {
		if(pathRef == null)
		{
			Debug.LogWarning("iTweenPathFollower > path not defined");
			return;
		}
		
		float follow = 0;
		if(followType == FollowType.Time)
			follow = followTime;
		else if(followType == FollowType.Speed && pathRef.nodeCount > 1 && followSpeed != 0)
		{
			// The length sums straight segments between nodes: (0,0,0), (3,4,0) and (3,4,12) give
			// 5 + 12 = 17, so followSpeed 2 yields 8.5 s per loop.
			float length = 0;
			Vector3 point =  pathRef.nodes[0];
			for(int i = 1; i < pathRef.nodeCount; i++)
			{
				length += Vector3.Distance(point, pathRef.nodes[i]);
				point = pathRef.nodes[i];
			}
			
			follow = length / followSpeed;
		}
		
		iTween.MoveTo(this.gameObject, iTween.Hash("path", pathRef.nodes.ToArray(),
												 "time", follow,
												 "loopType", "loop",
												 "easetype", easing,
												 "orientToPath", orientToPath));
	}
}
