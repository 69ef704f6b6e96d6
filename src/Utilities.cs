/*
 * Scene-level helpers: maps a rarity to an inspector-set color and finds the player's hand, deck
 * and discard objects by name.
 */
using UnityEngine;

public class Utilities : MonoBehaviour {
    public Color colorCommon;
    public Color colorRare;
    public Color colorEpic;
    public Color colorLegendary;
    public Color colorWound;

    static Utilities instance = null;
    public static Color ColorForRarity (Rarity r) {
        // The first call caches the scene's Utilities component, and later calls reuse it.
        if (instance == null) {
            instance = FindObjectOfType<Utilities> ();
        }
        switch (r) {
            case Rarity.Rare:
                return instance.colorRare;
            case Rarity.Epic:
                return instance.colorEpic;
            case Rarity.Legendary:
                return instance.colorLegendary;
            case Rarity.Wound:
                return instance.colorWound;
            // Starter, Common and Spawned all fall back to the common color.
            default:
                return instance.colorCommon;
        }
    }

    /// <summary>
    /// GameObject.Find searches on every call and returns null when the object is missing or
    /// inactive.
    /// </summary>
    public static GameObject PlayerHand () {
        return GameObject.Find ("Player Hand");
    }
    public static GameObject PlayerDeck () {
        return GameObject.Find ("Player Deck");
    }
    public static GameObject PlayerDiscard () {
        return GameObject.Find ("Player Discard");
    }
}
