namespace Quavito.Eva.Gui
{
	/// <summary>Role of a <see cref="View"/> in its relationship to a master view.</summary>
	public enum ViewRole
	{
		Master,
		Detail,
		Aspect,
		Default
	}

	/// <summary>Determines when an adapter writes the edited value to its field.</summary>
	public enum CommitType
	{
		Undefined,
		Auto,
		Immediate,
		Changed,
		DataChanged,
		TextChanged,
		OnChange,
		OnValueChanged,
		ExactValue,
		OnTargetChange,
		OnFocusOut,
		OnLostFocus,
		OnLeave,
		OnExit,
		OnEnterKey,
		ByDemand,
		Explicit,
		ExpectingConfirmation
	}

	/// <summary>Determines which change notifications refresh an adapter.</summary>
	public enum RefreshType
	{
		Absolute,
		Always,
		InstanceSet,
		FieldChange,
		ClassChange,
		FullRefresh
	}

	/// <summary>Action an <see cref="ActionAdapter"/> triggers in its <see cref="ViewController"/>.</summary>
	public enum ActionType
	{
		Save,
		Cancel
	}

	/// <summary>Severity of an adapter <see cref="IMessage"/>.</summary>
	public enum MessageType
	{
		Error,
		Warning,
		Information
	}
}
