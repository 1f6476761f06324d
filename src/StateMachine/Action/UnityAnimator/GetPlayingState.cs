/*
 * State-machine action that reads the name hash of the animator's current state on the given layer
 * into an int parameter. It reads once on entry and, when everyFrame is set, again on each update
 * until the action finishes.
 */
using UnityEngine;

namespace StateMachine.Action.UnityAnimator
{
	[System.Serializable]
	[Info(category = "Animator",
	      description = "",
	      url = "")]
	public class GetPlayingState : AnimatorAction
	{
		[Tooltip("Animator layer.")]
		public IntParameter layer;

        [Tooltip("Store the name hash.")]
        [RequiredField(DefaultReference.Required)]
        public IntParameter store;

		[Tooltip("Execute the action every frame.")]
		public bool everyFrame;

		public override void OnEnter ()
		{
			base.OnEnter();
			if (!enabled)
			{
				return;
			}
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(layer.Value);
            store.Value = state.nameHash;
			if (!everyFrame) Finish();
		}

		public override void OnUpdate ()
		{
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(layer.Value);
            store.Value = state.nameHash;
		}
	}	
}
