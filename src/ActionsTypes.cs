/*
 * Declares enums for easing direction, easing curve kind, and the run, pause and complete states
 * of an action.
 */
using UnityEngine;

public enum EaseType
{
	EaseIn,
	EaseOut,
	EaseInOut
}

public enum EaseActionType
{
	EaseNone,
	EaseNormal,
	EaseCubic,
	EaseExponential,
	EaseElastic
}

public enum ActionState
{
	ActionNotRunning,
	ActionRun,
	ActionPause,
	ActionComplete
}
