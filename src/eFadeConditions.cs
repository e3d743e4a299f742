/*
 * Declares an enum for whether fading happens on entry, on exit, on both, or not at all.
 */
using UnityEngine;

public enum eFadeConditions
{
    NoFade,
    FadeInOnly,
    FadeOutOnly,
    FadeInAndOut
}
