/*
 * Lists two status conditions, backed by int values 0 and 1.
 */
using UnityEngine;

public enum Condition : int {
    Stunned,
    Stoned,
}
