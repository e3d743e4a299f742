/*
 * Declares an enum choosing between a time-delay interval and a counter-based interval.
 */
using UnityEngine;
using UnityEngine.Events;

public enum eADS_DISPLAY_INTERVAL_TYPE
{
	TimeDelay,
	Counter
}
