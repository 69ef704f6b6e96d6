/*
 * Draws a second travel card and clicks the first offered encounter. It expects three orcs to
 * spawn and Orc Party to go into play, with the unpicked Orc Patrol sent to the travel discard
 * without its button, the picker gone, and a reward left pending.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickTests
{
    [Fact]
    public void PickedEncounterSpawnsItsMonstersAndDiscardsTheOthers()
    {
        Play.Start();
        GameObject.Find("Travel Card Container").GetComponent<TravelDeck>().DrawTravelCard();

        Assert.Equal(new[] { "Orc", "Orc", "Orc" }, Play.PickFirst().Select(m => m.title));
        Assert.Equal("Orc Party", GameObject.Find("In-Play Encounter").transform.GetChild(0).GetComponent<TravelCard>().title);
        Transform other = Assert.Single(GameObject.Find("Travel Card Discard").transform.GetComponentsInChildren<TravelCard>()).transform;
        Assert.Equal("Orc Patrol", other.GetComponent<TravelCard>().title);
        Assert.Null(other.GetComponent<Button>());
        Assert.Null(GameObject.Find("Encounter Picker"));
        Assert.NotNull(Play.Game.pendingEncounterReward);
    }
}
