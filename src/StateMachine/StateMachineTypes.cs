/*
 * Enums for the state machine: default reference kinds, element value types, reflection member
 * scope, message parameter types and float comparison operators.
 */
namespace StateMachine {
	public enum DefaultReference {
		None = 0,
		Owner = 1,
		Required = 2,
	}

	public enum ElementType {
		Int = 0,
		Float = 1,
		String = 2,
		Object = 3,
		Vector2 = 4,
		Vector3 = 5,
		Bool = 6,
		Color = 7,
		SystemObject = 8,
	}

	public enum ReflectionType {
		Fields = 0,
		Properties = 1,
		FieldsAndProperties = 2,
		Methods = 3,
	}
}

namespace StateMachine.Action {
	public enum MessageParameterType {
		None = 0,
		Int = 1,
		Float = 2,
		String = 3,
		Object = 4,
	}
}

namespace StateMachine.Condition {
	/// <summary>
	/// Members cover all six ordered comparisons, equality and inequality included.
	/// </summary>
	public enum FloatComparer {
		Less = 0,
		Greater = 1,
		Equal = 2,
		NotEqual = 3,
		LessOrEqual = 4,
		GreaterOrEqual = 5,
	}
}
