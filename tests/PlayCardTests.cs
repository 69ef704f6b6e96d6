/*
 * Checks drag and drop plays: a normal play hits a monster, goes to the discard and passes the
 * turn to the monsters. Legs gives quick casts that keep the turn, and drops that play nothing
 * leave the card in its hand slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayCardTests
{
    /// <summary>
    /// A monster's Speech text stays null until it speaks, so a set text marks that it took its
    /// turn.
    /// </summary>
    static bool Acted(Monster m) => Play.Text(m, "Speech") != null;

    [Fact]
    public void CardDroppedOnAMonsterHitsItAndEndsTheTurn()
    {
        Play.Start();
        List<Monster> orcs = Play.PickFirst();
        Card card = Play.Hand()[0];
        int endurance = Play.Game.endurance;

        Scene.Drop(card, orcs[0].gameObject, Play.Container);

        // Orcs start on two hit points, and the Hand card's one damage leaves one.
        Assert.Equal(1, orcs[0].hitPoints);
        Assert.Equal(Play.Discard, card.transform.parent);
        Assert.All(orcs, m => Assert.True(Acted(m)));
        int smashes = orcs.Count(m => Play.Text(m, "Speech") == "ORC SMASH!");
        // Only orcs that said ORC SMASH! count as hitting for two. With a cost of 2 and one smash,
        // for example, endurance falls by 4.
        Assert.Equal(endurance - card.endCost - 2 * smashes, Play.Game.endurance);
        // The played card went to the discard, and after the monsters' turn the hand is back to
        // five.
        Assert.Equal(5, Play.Hand().Length);
    }

    [Fact]
    public void LegsGiveTwoQuickCastsThatKeepTheTurn()
    {
        Play.Start();
        List<Monster> orcs = Play.PickFirst();
        Scene.Drop(Play.ToHand(Play.Game.CreateCard("Legs")), Play.Container);
        Assert.Equal(2, Play.Game.quickCasts);

        for (int i = 0; i < 2; i++)
        {
            Scene.Drop(Play.Hand()[0], orcs[i].gameObject, Play.Container);
            // Each play uses one of the two quick casts, and no monster acts while they last.
            Assert.Equal(1 - i, Play.Game.quickCasts);
            Assert.DoesNotContain(orcs, Acted);
        }
        // No quick cast is left for the third play, so it ends the turn and every orc acts.
        Scene.Drop(Play.Hand()[0], orcs[2].gameObject, Play.Container);
        Assert.All(orcs, m => Assert.True(Acted(m)));
    }

    [Fact]
    public void DropThatPlaysNothingLeavesTheCardInItsSlot()
    {
        Play.Start();
        List<Monster> orcs = Play.PickFirst();
        Card card = Play.Hand()[2];
        Card skin = Play.ToHand(Play.Game.CreateCard("Thick Skin"));
        int endurance = Play.Game.endurance;

        // The card goes on the container with no monster, then onto nothing, then Thick Skin goes
        // on an orc; none of these drops plays.
        Scene.Drop(card, Play.Container);
        Scene.Drop(card);
        Scene.Drop(skin, orcs[0].gameObject, Play.Container);
        // With the time scale at zero, even a drop on a monster plays nothing.
        Time.timeScale = 0;
        Scene.Drop(card, orcs[0].gameObject, Play.Container);

        Assert.Equal(Utilities.PlayerHand().transform, card.transform.parent);
        // The card returns to index two, the slot it was dragged from.
        Assert.Equal(2, card.transform.GetSiblingIndex());
        Assert.Equal(Utilities.PlayerHand().transform, skin.transform.parent);
        Assert.Equal(2, orcs[0].hitPoints);
        Assert.Equal(endurance, Play.Game.endurance);
    }
}
