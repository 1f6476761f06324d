// Stand-in for the state-machine action library: action base classes, parameters, attributes and a plain runner.
using System;
using System.Collections.Generic;
using UnityEngine;
using StateMachine.Action;

namespace StateMachine {
	[AttributeUsage(AttributeTargets.Class)]
	public class InfoAttribute : Attribute {
		public string category, description, url;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute {
		public TooltipAttribute(string text) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ObjectTypeAttribute : Attribute {
		public ObjectTypeAttribute(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute {
		public RequiredFieldAttribute() {}
		public RequiredFieldAttribute(DefaultReference defaultReference) { }
		public RequiredFieldAttribute(DefaultReference defaultReference, bool canBeNull) { }
	}

	[Serializable] public class ObjectParameter { public UnityEngine.Object Value { get; set; } }
	[Serializable] public class FloatParameter { public float Value { get; set; } }
	[Serializable] public class IntParameter { public int Value { get; set; } }
	[Serializable] public class ListParameter { public List<object> Value { get; set; } }

	/// <summary>
	/// Runs its actions: on Start it calls OnEnter of each enabled one, then
	/// each frame OnUpdate of each that is still enabled and has not called Finish.
	/// </summary>
	public class ActionRunner : MonoBehaviour {
		public List<StateAction> actions = new List<StateAction>();

		void Start() {
			foreach (var a in actions) if (a.enabled) a.OnEnter();
		}

		void Update() {
			foreach (var a in actions) if (a.enabled && !a.IsFinished) a.OnUpdate();
		}
	}
}

namespace StateMachine.Action {
	[Serializable]
	public class StateAction {
		public bool enabled = true;
		public bool IsFinished { get; private set; }
		public virtual void OnEnter() {}
		public virtual void OnUpdate() {}
		public void Finish() { IsFinished = true; }
	}

	/// <summary>Finds the Animator of its game object in OnEnter; without one the action is disabled.</summary>
	[Serializable]
	public class AnimatorAction : StateAction {
		[RequiredField(DefaultReference.Owner)]
		public ObjectParameter gameObject;
		protected Animator animator;

		public override void OnEnter() {
			var go = gameObject == null ? null : gameObject.Value as GameObject;
			animator = go != null ? go.GetComponent<Animator>() : null;
			if (animator == null) {
				enabled = false;
				Debug.LogWarning("AnimatorAction > no Animator on the game object parameter of " + GetType() + ". Action disabled!");
			}
		}
	}
}
