/*
 * Checks each monster's turns: a test starts a game, spawns one monster by title, ends player
 * turns, and then reads the monster's speech, the player's endurance and the monster list. Spawn
 * takes the first entry of AllMonsters as the monster it made.
 */
using UnityEngine;
using Xunit;

public class MonsterTurnTests
{
    static Monster Spawn(string title)
    {
        Play.Start();
        Play.Game.SpawnMonster(title);
        return Play.Game.AllMonsters()[0];
    }

    [Fact]
    public void DragonWarnsThenBreathesRangedFireForDoubleDamage()
    {
        Monster dragon = Spawn("The Dragon");
        Play.Game.EndPlayerTurn();
        Play.Game.EndPlayerTurn();
        Assert.Contains("Deep Breath", Play.Text(dragon, "Speech"));

        // Thick Skin softens melee attacks only.
        Play.ToHand(Play.Game.CreateCard("Thick Skin"));
        int endurance = Play.Game.endurance;
        Play.Game.EndPlayerTurn();
        Assert.Contains("Breathes Fire", Play.Text(dragon, "Speech"));
        // Thick Skin in hand does not soften this hit, and ten endurance is lost. Afterwards the
        // dragon is melee again, with its first cooldown at three.
        Assert.Equal(endurance - 10, Play.Game.endurance);
        Assert.Equal(MonsterType.Melee, dragon.type);
        Assert.Equal(3, dragon.cooldown[0]);
    }

    [Fact]
    public void ShamanAttacksFirstThenHealsEveryMonster()
    {
        Monster shaman = Spawn("Orc Shaman");
        int endurance = Play.Game.endurance;
        Play.Game.EndPlayerTurn();
        Assert.Equal(endurance - 2, Play.Game.endurance);
        // The shaman's first turn costs two endurance. Its second costs none and leaves it at five
        // hit points.
        Play.Game.EndPlayerTurn();
        Assert.Equal(endurance - 2, Play.Game.endurance);
        Assert.Equal(5, shaman.hitPoints);
    }

    [Fact]
    public void NecromancerSummonsSkeletonsUpToThreeMonstersThenAttacks()
    {
        Spawn("Necromancer");
        Play.Game.EndPlayerTurn();
        Play.Game.EndPlayerTurn();
        Assert.Equal(new[] { "Necromancer", "Skeleton", "Skeleton" }, Play.Game.AllMonsters().ConvertAll(m => m.title));
        int endurance = Play.Game.endurance;
        Play.Game.EndPlayerTurn();
        Assert.Equal(3, Play.Game.AllMonsters().Count);
        // At three monsters no skeleton is added. The necromancer takes two endurance and each
        // skeleton one, for four in all.
        Assert.Equal(endurance - 2 - 1 - 1, Play.Game.endurance);
    }

    [Fact]
    public void StunnedMonsterSkipsOneTurn()
    {
        Monster underboss = Spawn("Orc Underboss");
        ConditionBox conditions = underboss.GetComponentInChildren<ConditionBox>();
        // Stunned goes straight into the list. The next turn costs nothing and empties the list,
        // and the turn after that brings the underboss's two damage.
        conditions.conditions.Add(Condition.Stunned);
        int endurance = Play.Game.endurance;
        Play.Game.EndPlayerTurn();
        Assert.Equal(endurance, Play.Game.endurance);
        Assert.Empty(conditions.conditions);
        Play.Game.EndPlayerTurn();
        Assert.Equal(endurance - 2, Play.Game.endurance);
    }
}
