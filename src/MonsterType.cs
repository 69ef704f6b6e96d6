/*
 * Distinguishes melee from ranged monsters as int values 0 and 1.
 */
using UnityEngine;

public enum MonsterType : int
{
    Melee,
    Ranged,
}
