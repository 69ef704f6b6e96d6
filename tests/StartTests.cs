/*
 * Checks the state after the first two frames: seven monsters and eight encounters are loaded and
 * only Orc Party is offered. The player holds five Hand cards, with five more in the deck.
 */
using UnityEngine;
using Xunit;

// The scene is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void FirstFramesOfferTheFirstEncounterWithAFullHand()
    {
        Play.Start();

        Assert.Equal(7, GameManager.instance.monsterDatabase.Count);
        Assert.Equal(8, GameObject.Find("Travel Card Container").GetComponent<TravelDeck>().encounterDatabase.Count);
        TravelCard offered = Assert.Single(GameObject.Find("Encounter Choices").transform.GetComponentsInChildren<TravelCard>());
        Assert.Equal("Orc Party", Play.Text(offered, "Title"));
        Card[] hand = Play.Hand();
        Assert.Equal(5, hand.Length);
        Assert.All(hand, card => Assert.Equal("Hand", card.title));
        Assert.Equal(5, Utilities.PlayerDeck().transform.childCount);
    }
}
