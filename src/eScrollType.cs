/*
 * Declares an enum of scroll axes: none, vertical, horizontal, or all.
 */
using UnityEngine;

public enum eScrollType
{
    ScorllNone,
    ScorllVertical,
    ScorllHorizontal,
    ScorllAll
}
