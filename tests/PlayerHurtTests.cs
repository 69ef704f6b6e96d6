/*
 * With Thick Skin in hand, an orc's three damage costs two endurance while the necromancer's three
 * costs the full three, each showing a floating number. The numbers are gone after 121 frames, and
 * losing all endurance shows the lose screen and pauses.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerHurtTests
{
    [Fact]
    public void HandCardsChangeTheDamageAndZeroEnduranceLoses()
    {
        Play.Start();
        Play.ToHand(Play.Game.CreateCard("Thick Skin"));
        int endurance = Play.Game.endurance;
        Transform enduranceText = Play.Game.enduranceText.transform;

        Play.Game.DamagePlayer(3, Play.Game.monsterDatabase["Orc"]);
        Assert.Equal(endurance - 2, Play.Game.endurance);
        Assert.Equal("-2", enduranceText.GetChild(0).GetComponent<Text>().text);
        Play.Game.DamagePlayer(3, Play.Game.monsterDatabase["Necromancer"]);
        Assert.Equal(endurance - 5, Play.Game.endurance);
        Play.Frames(121);
        Assert.Equal(0, enduranceText.childCount);

        Play.Game.LoseEndurance(Play.Game.endurance, false);
        Assert.NotNull(GameObject.Find("Lose Screen"));
        Assert.True(Play.Game.IsPaused());
    }
}
