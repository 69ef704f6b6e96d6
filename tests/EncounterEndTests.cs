/*
 * Checks what follows once an encounter's monsters are down: a loot card reaches the discard and
 * the next set is offered. The loot weights choose which card comes, and finishing with the
 * dragon's reward shows the win screen and pauses the game.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EncounterEndTests
{
    [Fact]
    public void ClearedEncounterGivesLootAndOffersTheNextSet()
    {
        Play.Start();
        // Each orc has two hit points, so two damage apiece clears the encounter; the frame after
        // is when the test expects the end to be handled.
        Play.PickFirst().ForEach(m => m.DamageMonster(2, true));
        Play.Frames(1);

        Assert.Equal(1, Play.Discard.childCount);
        // The discard held nothing before, so its only card must be the loot and not a starter
        // Hand.
        Assert.NotEqual("Hand", Play.Discard.GetChild(0).GetComponent<Card>().title);
        Assert.Equal("Orc Patrol", GameObject.Find("Encounter Choices").transform.GetChild(0).GetComponent<TravelCard>().title);
    }

    [Fact]
    public void LootRarityFollowsTheWeights()
    {
        Play.Start();
        var loot = new Dictionary<string, int[]> {
            ["Foot"] = new[] { 1, 0, 0, 0 }, ["Head"] = new[] { 0, 1, 0, 0 },
            ["Legs"] = new[] { 0, 0, 1, 0 }, ["Thick Skin"] = new[] { 0, 0, 0, 1 } };
        // Each row puts all weight on one of the four slots, so the card just added to the end of
        // the discard must be the title paired with that row.
        foreach (var (title, w) in loot)
        {
            Play.Game.DoLootCard(w[0], w[1], w[2], w[3]);
            Assert.Equal(title, Play.Discard.GetChild(Play.Discard.childCount - 1).GetComponent<Card>().title);
        }
    }

    [Fact]
    public void BeatingTheDragonWins()
    {
        Play.Start();
        List<Monster> orcs = Play.PickFirst();
        // Puts the dragon encounter's completion reward in place of the orcs' reward, so clearing
        // the orcs runs it.
        Play.Game.pendingEncounterReward = GameObject.Find("Travel Card Container").GetComponent<TravelDeck>().encounterDatabase["The Dragon"].onEncounterComplete;
        orcs.ForEach(m => m.DamageMonster(2, true));
        Play.Frames(1);

        Assert.NotNull(GameObject.Find("Win Screen"));
        Assert.True(Play.Game.IsPaused());
        Assert.Null(GameObject.Find("Encounter Picker"));
    }
}
