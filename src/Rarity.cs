/*
 * Seven rarity tiers in int order, from Wound at 0 to Spawned at 6.
 */
using UnityEngine;

public enum Rarity : int {
    Wound,
    Starter,
    Common,
    Rare,
    Epic,
    Legendary,
    Spawned,
}
