/*
 * On entering the state, stores the main camera's GameObject in the store parameter, or null when
 * Camera.main finds none.
 */
using UnityEngine;

namespace StateMachine.Action.UnityCamera
{
	[System.Serializable]
	[Info(category = "Camera",
		description = "Gets the main camera.",
		url = "")]
	public class GetMainCamera : StateAction
	{

		[RequiredField]
		[Tooltip("Store the GameObject.")]
		public ObjectParameter store;

		public override void OnEnter()
		{
			store.Value = Camera.main != null ? Camera.main.gameObject : null;
		}
	}
}
