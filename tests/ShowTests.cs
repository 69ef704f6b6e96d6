/*
 * Checks what cards and monsters display: the type line and glow colour by rarity, stat and cost
 * texts, and which stat and quick action parts are active for Hand, Legs, Thick Skin and a Wound.
 * It also checks a monster's title, hit points, speech and conditions, the hand strip's width, and
 * texts that move over frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShowTests
{
    /// <summary>
    /// Reads activeSelf, the part's own flag, so an inactive parent cannot turn the answer false.
    /// </summary>
    static bool Shown(Card card, string path) => card.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void CardShowsItsRarityStatsAndCost()
    {
        Play.Start();
        Utilities colors = Object.FindObjectOfType<Utilities>();
        Card hand = Play.Hand()[0];
        Assert.Equal("Hand", Play.Text(hand, "Title"));
        Assert.Equal("Starter Body Part", Play.Text(hand, "Type"));
        Assert.Equal(colors.colorCommon, hand.transform.Find("Type").GetComponent<Text>().color);
        Assert.Equal(colors.colorCommon, hand.transform.Find("Card Glow").GetComponent<Image>().color);
        // The starter Hand reads 1 on its stat and 2 as its energy cost.
        Assert.Equal(new[] { "1", "2" }, new[] { Play.Text(hand, "Stat Text"), Play.Text(hand, "Stat-Energy/Energy Text") });
        Assert.Equal(new[] { true, false, false }, new[] { Shown(hand, "Stat-Attack"), Shown(hand, "Stat-Buff"), Shown(hand, "Quick Action") });

        Card legs = Play.ToHand(Play.Game.CreateCard("Legs"));
        Assert.Equal("Epic Body Part", Play.Text(legs, "Type"));
        Assert.Equal(colors.colorEpic, legs.transform.Find("Card Glow").GetComponent<Image>().color);
        Assert.Equal(new[] { false, true, true }, new[] { Shown(legs, "Stat-Attack"), Shown(legs, "Stat-Buff"), Shown(legs, "Quick Action") });

        Card skin = Play.ToHand(Play.Game.CreateCard("Thick Skin"));
        Assert.Equal(new[] { false, false, false }, new[] { Shown(skin, "Stat-Attack"), Shown(skin, "Stat-Buff"), Shown(skin, "Stat Text") });

        Card wound = Play.Game.CreateCard("Hand");
        // The rarity is changed before the card enters the hand and its frame runs.
        wound.rarity = Rarity.Wound;
        Play.ToHand(wound);
        Assert.Equal("Wound", Play.Text(wound, "Type"));
        Assert.Equal(colors.colorWound, wound.transform.Find("Type").GetComponent<Text>().color);
    }

    [Fact]
    public void MonsterShowsItsTitleHitPointsSpeechAndConditions()
    {
        Play.Start();
        Play.Game.SpawnMonster("Orc");
        Monster orc = Play.Game.AllMonsters()[0];
        orc.DoMonsterSpeech("Hello");
        orc.DamageMonster(1, true);
        ConditionBox box = orc.GetComponentInChildren<ConditionBox>();
        box.conditions.AddRange(new[] { Condition.Stunned, Condition.Stoned });
        // UpdateConditions is called after the list changes. The text then joins the conditions
        // with newlines, in the order they were added.
        box.UpdateConditions();
        Play.Frames(1);

        Assert.Equal(new[] { "Orc", "1", "Hello", "Stunned\nStoned" },
            new[] { Play.Text(orc, "Title"), Play.Text(orc, "Hit Points"), Play.Text(orc, "Speech"), Play.Text(orc, "Conditions") });
    }

    [Fact]
    public void HandStripFollowsItsCardsAndTextsMove()
    {
        Play.Start();
        // The hand strip's width with the starting five cards in it.
        Assert.Equal(810, Utilities.PlayerHand().GetComponent<RectTransform>().sizeDelta.x);

        Play.Game.LoseEndurance(1, true);
        Play.Frames(1);
        // Losing endurance with the flag set adds a floating text under the endurance text, and
        // one frame starts it moving.
        RectTransform flying = Play.Game.enduranceText.transform.GetChild(0).GetComponent<RectTransform>();
        Vector2 start = flying.anchoredPosition;
        Play.Frames(30);
        // Thirty frames are half a second; by then the text has moved down and left and turned.
        Assert.True(flying.anchoredPosition.y < start.y && flying.anchoredPosition.x < start.x);
        Assert.True(flying.localEulerAngles.z > 0);

        Play.Game.WinScreen();
        Play.Frames(1);
        Transform title = GameObject.Find("Win Screen").transform.Find("Title");
        float before = title.position.y;
        // The win screen's title moves during the next half second.
        Play.Frames(30);
        Assert.NotEqual(before, title.position.y);
    }
}
