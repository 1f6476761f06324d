/*
 * Switches off the CharacterController on the target GameObject when the state is entered, then
 * finishes at once. A null GameObject disables the action with a warning, while a missing
 * controller ends the action without changing anything.
 */
using UnityEngine;


namespace StateMachine.Action
{
	[System.Serializable]
	[Info(category = "CharacterController",
     	description = "Disable the character controller.",
     	url = "")]
	public class Disable : StateAction
	{
		[Tooltip("A game object that has a CharacterController")]
		[ObjectType(typeof(GameObject))]
		[RequiredField(DefaultReference.Owner, false)]
		public ObjectParameter gameObject;
		private CharacterController controller;
		
		public override void OnEnter()
		{
			if (gameObject.Value == null)
			{
				enabled = false;
				Debug.LogWarning("GameObject paramter in action " + GetType().ToString() + " is null. If you assigned the parameter in the same state, create a new state, transition to it and execute this action. Action disabled!");
				return;
			}
		
			controller = ((GameObject)gameObject.Value).GetComponent<CharacterController>();
			
			// A missing controller is not treated as an error, so the state can go on to its next
			// transition.
			if (controller == null)
			{
				Finish();
				return;
			}
			
			controller.enabled = false;
			Finish();
		}
	}//Class end
}//Namespace end
