/*
 * Moves a card under this object, keeping its world position, and deactivates it.
 */
using UnityEngine;

public class Deck : MonoBehaviour
{
    public void AddCard(Card card)
    {
        card.transform.SetParent(transform);
        card.gameObject.SetActive(false);
    }
}
