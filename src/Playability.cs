/*
 * Three play categories backed by int, Attack at 0 through Utility at 2.
 */
using UnityEngine;

public enum Playability : int {
    Attack,
    Buff,
    Utility,
}
