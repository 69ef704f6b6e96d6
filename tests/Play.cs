using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Drives the scene that example/ builds, as the start does.
static class Play
{
    public static GameManager Game => GameManager.instance;
    public static GameObject Container => GameObject.Find("Monster Container");
    public static Transform Discard => Utilities.PlayerDiscard().transform;

    public static void Start()
    {
        Scene.Load();
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.Frame(1 / 60f);
    }

    /// <summary>
    /// A null result means the Text was never set; PlayCardTests reads that as a monster that has
    /// not acted.
    /// </summary>
    public static string Text(Component component, string path) => component.transform.Find(path).GetComponent<Text>().text;

    public static Card[] Hand() => Utilities.PlayerHand().transform.GetComponentsInChildren<Card>();

    // Clicks the first offered encounter, Orc Party.
    public static List<Monster> PickFirst()
    {
        GameObject.Find("Encounter Choices").transform.GetChild(0).GetComponent<TravelCard>().Clicked();
        Frames(1);
        return Game.AllMonsters();
    }

    public static Card ToHand(Card card)
    {
        // Parents and activates the card, then runs a frame so its Start has run before the test
        // uses it.
        card.transform.SetParent(Utilities.PlayerHand().transform);
        card.gameObject.SetActive(true);
        Frames(1);
        return card;
    }
}
