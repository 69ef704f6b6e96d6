/*
 * Empties the deck into the discard, ends the turn, and counts the onDrawn and onTurnStart actions
 * on every starting card.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawTests
{
    [Fact]
    public void EmptyDeckTakesBackTheDiscardAndDrawnCardsRunTheirActions()
    {
        Play.Start();
        int drawn = 0, turnStarts = 0;
        Transform deck = Utilities.PlayerDeck().transform;
        foreach (Card card in Play.Hand().Concat(Enumerable.Range(0, deck.childCount).Select(i => deck.GetChild(i).GetComponent<Card>())))
        {
            card.onDrawn = c => drawn++;
            card.onTurnStart = c => turnStarts++;
        }
        Play.Game.DiscardRandomCard(false);
        while (deck.childCount > 0)
            Play.Discard.GetComponent<Deck>().AddCard(deck.GetChild(0).GetComponent<Card>());

        Play.Game.EndPlayerTurn();

        // The discard left four cards in hand, so one card is drawn. The discard's six cards go
        // back to the deck first, so the draw leaves five in the deck and none in the discard.
        Assert.Equal(new[] { 5, 5, 0 }, new[] { Play.Hand().Length, deck.childCount, Play.Discard.childCount });
        Assert.Equal(1, drawn);
        Assert.Equal(5, turnStarts);
    }
}
