/*
 * Two draws lay out the queued encounter sets in order. A set with an unknown title writes an
 * error and adds no hidden card to the deck.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TravelDeckTests
{
    [Fact]
    public void SetsComeInQueueOrderAndAnUnknownTitleLogsAnError()
    {
        Play.Start();
        TravelDeck deck = GameObject.Find("Travel Card Container").GetComponent<TravelDeck>();
        deck.DrawTravelCard();
        deck.DrawTravelCard();
        Assert.Equal(new[] { "Orc Party", "Orc Patrol", "Orc Press-Gang", "Orc Patrol" },
            deck.travelCardPickerContainer.transform.GetComponentsInChildren<TravelCard>().Select(c => c.title));

        int hidden = deck.transform.childCount;
        // Console.Error is swapped for a StringWriter to catch the message, then restored so later
        // output goes to the real stream.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        deck.AddEncounterSet(new[] { "Nowhere" });
        Console.SetError(error);
        Assert.Contains("No encounter card for: Nowhere", log.ToString());
        Assert.Equal(hidden, deck.transform.childCount);
    }
}
