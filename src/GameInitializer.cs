/*
 * At startup, builds the game's template content: travel encounters, monster prototypes and card
 * prototypes, each cloned from a prefab and registered either in a GameManager dictionary keyed by
 * title or in the travel deck. Each prototype's behaviour is attached as lambdas on its events
 * (monster action, card played, player damaged, encounter drawn or completed). These lambdas call
 * back into GameManager to damage the player, spawn monsters by title, discard cards or hand out
 * loot. Monsters and encounters refer to each other only through title strings, which are resolved
 * when a lambda runs, not when it is built. CreateCards ends by filling the player deck, so its
 * card database must already hold "Hand" by then.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameInitializer : MonoBehaviour
{
    /// <summary>
    /// Cloned once per encounter; the clone must carry a TravelCard component, because the
    /// GetComponent result is used without a null check.
    /// </summary>
    public GameObject travelCardPrefab;
    public GameObject monsterCardPrefab;
    public GameObject cardPrefab;

    /// <summary>
    /// Encounters are created first, then monsters, then cards. Encounter lambdas only name
    /// monsters such as "Orc", so that order is safe as long as no encounter is drawn before
    /// CreateMonsters has run.
    /// </summary>
    void Start()
    {
        CreateEncounters();
        CreateMonsters();
        CreateCards();
    }
    void CreateMonsters()
    {
        // A fresh dictionary replaces any earlier one. Dictionary.Add throws on a repeated key, so
        // every monster title below must be unique.
        GameManager.instance.monsterDatabase = new Dictionary<string, Monster>();

        Monster dragon = GameObject.Instantiate(monsterCardPrefab).GetComponent<Monster>();
        dragon.transform.SetParent(this.transform);
        // Parented under this object and switched off, so the prototype stays in the scene as an
        // inactive template. Its title is the key that SpawnMonster is given.
        dragon.gameObject.SetActive(false);
        dragon.title = "The Dragon";
        dragon.description = "How else could this have ended?";
        dragon.hitPoints = 50;
        dragon.attack = 5;
        // Under the countdown described at the reset below (the count drops after each monster
        // turn), a start of 2 gives one normal turn, then the warning at 1, then the breath.
        dragon.cooldown[0] = 2;
        dragon.onMonsterAction += (m =>
        {
            // The cooldown checks come before the random branch, so the warning and breath turns
            // always override a tail swipe or a plain attack.
            if (m.cooldown[0] == 1)
            {
                m.DoMonsterSpeech("<i>*Takes a Deep Breath*</i>");
                m.animationToUse = "Cast";
            }
            else if (m.cooldown[0] <= 0)
            {
                    m.DoMonsterSpeech("<i>*Breathes Fire*\n(Double Damage)</i>");
                m.animationToUse = "Attack";
                // The type is switched to Ranged only around this call. Handlers that test m.type,
                // like Thick Skin's melee-only reduction, then leave the 10 damage (5 × 2) whole.
                m.type = MonsterType.Ranged;
                GameManager.instance.DamagePlayer(m.attack * 2, m);
                // Set back to Melee explicitly rather than to a saved value; the dragon's type is
                // never set elsewhere in this method.
                m.type = MonsterType.Melee;
                // Resets the breath cycle. The count drops after every monster turn, so this gives
                // two normal turns, then a "Deep Breath" warning at 1, then the breath.
                m.cooldown[0] = 4;
            }
            else if (Random.Range(0, 3) == 1)
            {
                // With UnityEngine's integer Random.Range, the upper bound is excluded, so the
                // result is 0, 1 or 2. That makes a tail swipe 1 chance in 3 on turns that are not
                // cooldown turns.
                m.DoMonsterSpeech("<i>*Tail Swipe*</i>");
                m.animationToUse = "Attack";
                // Two separate calls, so two cards leave the hand.
                GameManager.instance.DiscardRandomCard(true);
                GameManager.instance.DiscardRandomCard(true);
            }
            else
            {
                var dialog = new string[] { "I will end you!", "I bet you taste great.", "NOM NOM NOM", "Feel the Wrath of TalteVik!" };
                // Range(0, dialog.Length) yields an index from 0 to 3, so each of the four lines
                // is equally likely.
                m.DoMonsterSpeech(dialog[Random.Range(0, dialog.Length)]);
                m.animationToUse = "Attack";
                GameManager.instance.DamagePlayer(m.attack, m);
            }
        });
        GameManager.instance.monsterDatabase.Add(dragon.title, dragon);

        Monster orc = GameObject.Instantiate(monsterCardPrefab).GetComponent<Monster>();
        orc.transform.SetParent(this.transform);
        orc.gameObject.SetActive(false);
        orc.title = "Orc";
        orc.description = "A hulking brute.";
        orc.hitPoints = 2;
        orc.attack = 2;
        orc.onMonsterAction += (m =>
        {
            // Range(0, 2) yields only 0 or 1, so the Orc waits or attacks with even odds.
            switch (Random.Range(0, 2))
            {
                case 0:
                    m.DoMonsterSpeech("Orc smash weird-looking human...but not this turn.");
                    m.animationToUse = "Cast";
                    break;
                case 1:
                    m.DoMonsterSpeech("ORC SMASH!");
                    m.animationToUse = "Attack";
                    GameManager.instance.DamagePlayer(m.attack, m);
                    break;
            }
        });
        GameManager.instance.monsterDatabase.Add(orc.title, orc);

        // The variable is reused. The previous Orc is already stored in the database by title, so
        // replacing the reference loses nothing.
        orc = GameObject.Instantiate(monsterCardPrefab).GetComponent<Monster>();
        orc.transform.SetParent(this.transform);
        orc.gameObject.SetActive(false);
        orc.title = "Orc Underboss";
        orc.description = "Knows which way to point a sword.";
        orc.attack = 2;
        orc.hitPoints = 4;
        // The Underboss has no random or cooldown branch: it attacks every turn.
        orc.onMonsterAction += (m =>
        {
            m.animationToUse = "Attack";
            GameManager.instance.DamagePlayer(m.attack, m);
        });
        GameManager.instance.monsterDatabase.Add(orc.title, orc);
        orc = GameObject.Instantiate(monsterCardPrefab).GetComponent<Monster>();
        orc.transform.SetParent(this.transform);
        orc.gameObject.SetActive(false);
        orc.title = "Orc Shaman";
        orc.description = "Has a healing aura that heals himself and his allies.";
        orc.hitPoints = 4;
        orc.attack = 2;
        // With the count dropping after each turn, a start of 1 means the first turn attacks and
        // the second heals. The reset to 2 then drops to 1 that same turn, so healing repeats
        // every other turn.
        orc.cooldown[0] = 1;
        orc.onMonsterAction += (m =>
        {
            Debug.Log("m.cooldown[0]: " + m.cooldown[0]);
            if (m.cooldown[0] <= 0)
            {
                m.animationToUse = "Cast";
                // Every monster returned by AllMonsters gains 1 hit point, with no check on its
                // type.
                foreach (var foundMonster in GameManager.instance.AllMonsters())
                {
                    foundMonster.HealMonster(1);
                }
                m.cooldown[0] = 2;
            }
            else
            {
                m.animationToUse = "Attack";
                GameManager.instance.DamagePlayer(m.attack, m);
            }
        });

        GameManager.instance.monsterDatabase.Add(orc.title, orc);

        orc = GameObject.Instantiate(monsterCardPrefab).GetComponent<Monster>();
        orc.transform.SetParent(this.transform);
        orc.gameObject.SetActive(false);
        orc.title = "Orc Commander";
        orc.description = "No smarter than the average orc, just bigger.";
        orc.hitPoints = 6;
        orc.attack = 4;
        // The Commander attacks every turn for 4 with no other choice.
        orc.onMonsterAction += (m =>
        {
            m.DoMonsterSpeech("Me hate you!");
            GameManager.instance.DamagePlayer(m.attack, m);
        });
        GameManager.instance.monsterDatabase.Add(orc.title, orc);

        Monster skeleton = GameObject.Instantiate(monsterCardPrefab).GetComponent<Monster>();
        skeleton.transform.SetParent(this.transform);
        skeleton.gameObject.SetActive(false);
        skeleton.title = "Skeleton";
        skeleton.description = "A rattling bunch of bones.";
        skeleton.hitPoints = 2;
        skeleton.attack = 1;
        skeleton.undead = true;
        skeleton.onMonsterAction += (m =>
        {
            GameManager.instance.DamagePlayer(m.attack, m);
        });
        GameManager.instance.monsterDatabase.Add(skeleton.title, skeleton);

        Monster necromancer = GameObject.Instantiate(monsterCardPrefab).GetComponent<Monster>();
        necromancer.transform.SetParent(this.transform);
        necromancer.gameObject.SetActive(false);
        necromancer.title = "Necromancer";
        necromancer.description = "Gets lonely if he doesn't have enough friends.";
        necromancer.hitPoints = 5;
        necromancer.attack = 2;
        // As a ranged attacker, its hits skip any reduction that applies only to melee.
        necromancer.type = MonsterType.Ranged;
        necromancer.onMonsterAction += (m =>
        {
            // It summons while fewer than three monsters are in play. With two on the field it
            // casts and adds a Skeleton; at three or more it attacks. The "Skeleton" title is
            // resolved through the monster database when this runs.
            if (GameManager.instance.AllMonsters().Count < 3)
            {
                m.animationToUse = "Cast";
                GameManager.instance.SpawnMonster("Skeleton");
            }
            else
            {
                m.animationToUse = "Attack";
                GameManager.instance.DamagePlayer(m.attack, m);
            }
        });
        GameManager.instance.monsterDatabase.Add(necromancer.title, necromancer);
    }
    void CreateCards()
    {
        // As with monsters, the dictionary is rebuilt and each card title must be unique.
        GameManager.instance.cardDatabase = new Dictionary<string, Card>();

        // The plain attack: the card's attack as damage to the monster it is dropped on.
        System.Action<Card, Monster> hit = (c, m) => c.DealDamage(m, c.CalculatedAttack());

        // Hand keeps the title, description, cost and turn ending of the card's own defaults.
        Card hand = CreateCardPrototype();
        hand.rarity = Rarity.Starter;
        hand.playability = Playability.Attack;
        hand.attack = 1;
        // The shared delegate is added with +=, so further handlers could stack on the same card.
        hand.onPlayedMonster += hit;
        GameManager.instance.cardDatabase.Add(hand.title, hand);

        Card foot = CreateCardPrototype();
        foot.title = "Foot";
        foot.description = "Kick your enemy for 2 damage.";
        foot.rarity = Rarity.Common;
        foot.playability = Playability.Attack;
        foot.attack = 2;
        foot.endCost = 3;
        foot.onPlayedMonster += hit;
        GameManager.instance.cardDatabase.Add(foot.title, foot);

        Card head = CreateCardPrototype();
        head.title = "Head";
        head.description = "Headbutt your enemy for 1 damage and stun it.";
        head.rarity = Rarity.Rare;
        head.playability = Playability.Attack;
        head.attack = 1;
        head.endCost = 3;
        head.onPlayedMonster += ((c, m) =>
        {
            // The monster prefab needs a ConditionBox somewhere in its hierarchy, or
            // GetComponentInChildren returns null and the Add throws. The stun is added before the
            // damage is dealt.
            m.GetComponentInChildren<ConditionBox>().conditions.Add(Condition.Stunned);
            hit(c, m);
        });
        GameManager.instance.cardDatabase.Add(head.title, head);

        Card legs = CreateCardPrototype();
        legs.title = "Legs";
        legs.description = "Your next 2 cards don't end your turn.";
        legs.rarity = Rarity.Epic;
        legs.playability = Playability.Buff;
        legs.attack = 2;
        legs.endCost = 1;
        legs.endsTurn = false;
        // The card's attack value doubles as the number of quick casts it grants. Because endsTurn
        // is false, playing Legs itself does not end the turn.
        legs.onPlayed += (c => GameManager.instance.quickCasts += c.CalculatedAttack());
        GameManager.instance.cardDatabase.Add(legs.title, legs);

        Card thickSkin = CreateCardPrototype();
        thickSkin.title = "Thick Skin";
        thickSkin.description = "While in your hand, melee attacks deal 1 less damage.";
        thickSkin.rarity = Rarity.Legendary;
        thickSkin.playability = Playability.Utility;
        thickSkin.attack = 0;
        thickSkin.endCost = 0;
        // No play action, so it can't be played: it only works from the hand.
        thickSkin.onPlayerDamaged += ((c, m, damage) =>
            m.type == MonsterType.Melee ? System.Math.Max(0, damage - 1) : damage);
        // The handler returns the damage to apply. A melee hit of 2 becomes 1, and a hit of 1 or 0
        // becomes 0, since Math.Max stops it from going negative. Ranged hits, such as the
        // Necromancer's or the dragon's breath, pass unchanged.
        GameManager.instance.cardDatabase.Add(thickSkin.title, thickSkin);

        // The deck is filled by title through CreateCard, so "Hand" must match the default title
        // on the card prefab; that title is never set above. Ten starter copies are added.
        Deck playerDeck = Utilities.PlayerDeck().GetComponent<Deck>();
        for (int i = 0; i < 10; i++)
            playerDeck.AddCard(GameManager.instance.CreateCard("Hand"));
    }
    /// <summary>
    /// Like the monsters, each card prototype is parented here and deactivated, kept as a template.
    /// </summary>
    Card CreateCardPrototype()
    {
        // The clone must carry a Card component, since the result is used without a null check.
        Card card = GameObject.Instantiate(cardPrefab).GetComponent<Card>();
        card.transform.SetParent(this.transform);
        card.gameObject.SetActive(false);
        return card;
    }
    void CreateEncounters()
    {
        // GameObject.Find matches by exact name and only finds active objects. If the container is
        // missing, GetComponent is called on null and throws.
        TravelDeck td = GameObject.Find("Travel Card Container").GetComponent<TravelDeck>();

        // Unlike monsters and cards, encounter clones are neither parented here nor deactivated.
        TravelCard encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "Orc Party";
        encounter.description = "You kick open the door and see three orcs drinking tea. " +
                       "They are upset at the interruption.";
        // Assigned with = rather than +=, so this lambda is the clone's only draw action. Each
        // monster title must match a key that CreateMonsters registers.
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("Orc");
            GameManager.instance.SpawnMonster("Orc");
            GameManager.instance.SpawnMonster("Orc");
        };
        encounter.onEncounterComplete = () =>
        {
            GameManager.instance.DoLootCard(6, 3, 1);
        };
        td.AddEncounterToDatabase(encounter);

        encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "Orc Patrol";
        encounter.description = "The fact that they don't seem surprised to see " +
                      "you makes you a little nervous.";
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("Orc");
            GameManager.instance.SpawnMonster("Orc Shaman");
            GameManager.instance.SpawnMonster("Orc");
        };
        encounter.onEncounterComplete = () =>
        {
            GameManager.instance.DoLootCard(6, 3, 2);
        };
        td.AddEncounterToDatabase(encounter);

        encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "Orc Press-Gang";
        encounter.description = "Looking for new recruits.  Or people they can feed " +
                       "to new recruits.";
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("Orc Underboss");
            GameManager.instance.SpawnMonster("Orc Underboss");
            GameManager.instance.SpawnMonster("Orc Underboss");
        };
        encounter.onEncounterComplete = () =>
        {
            GameManager.instance.DoLootCard(6, 3, 2);
        };
        td.AddEncounterToDatabase(encounter);

        encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "Orc Boss Fight";
        encounter.description = "You're pretty sure this is how you get the good loot.";
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("Orc");
            GameManager.instance.SpawnMonster("Orc Commander");
            GameManager.instance.SpawnMonster("Orc Shaman");
        };
        encounter.onEncounterComplete = () =>
        {
            // From this encounter on, loot also passes the named optional argument gold: 1. The
            // first three encounters leave it at its default.
            GameManager.instance.DoLootCard(3, 3, 2, gold: 1);
        };
        td.AddEncounterToDatabase(encounter);

        encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "Necrorkancy";
        encounter.description = "And I thought LIVING orcs smelled bad!";
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("Orc");
            GameManager.instance.SpawnMonster("Necromancer");
        };
        encounter.onEncounterComplete = () =>
        {
            GameManager.instance.DoLootCard(3, 3, 2, gold: 1);
        };
        td.AddEncounterToDatabase(encounter);

        encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "ORC SMASH";
        encounter.description = "That's...a lot of orc.";
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("Orc Commander");
            GameManager.instance.SpawnMonster("Orc Commander");
            GameManager.instance.SpawnMonster("Orc Commander");
        };
        encounter.onEncounterComplete = () =>
        {
            GameManager.instance.DoLootCard(3, 3, 2, gold: 1);
        };
        td.AddEncounterToDatabase(encounter);

        encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "Undead Band";
        encounter.description = "You should see the drummer!";
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("Necromancer");
            GameManager.instance.SpawnMonster("Necromancer");
            GameManager.instance.SpawnMonster("Necromancer");
        };
        encounter.onEncounterComplete = () =>
        {
            GameManager.instance.DoLootCard(3, 3, 2, gold: 1);
        };
        td.AddEncounterToDatabase(encounter);

        encounter = GameObject.Instantiate(travelCardPrefab).GetComponent<TravelCard>();
        encounter.title = "The Dragon";
        encounter.description = "The final boss.";
        encounter.onCardDrawn = () =>
        {
            GameManager.instance.SpawnMonster("The Dragon");
        };
        encounter.onEncounterComplete = () =>
        {
            // Beating the dragon ends the run with the win screen instead of a loot draw.
            GameManager.instance.WinScreen();
        };


        td.AddEncounterToDatabase(encounter);

        // Runs only after all eight encounters have been added, so every title the sets name is
        // already registered.
        CreateAdventureDeck();
    }
    /// <summary>
    /// Builds the run as a series of sets. Each string must match an encounter title exactly. Sets
    /// with several titles are offered together in the picker, and the player picks one. Difficulty
    /// rises toward the dragon.
    /// </summary>
    void CreateAdventureDeck() {
        // The same scene lookup as in CreateEncounters, with the same requirement that the
        // container exists and is active.
        var td = GameObject.Find("Travel Card Container").GetComponent<TravelDeck>();

        string[] encounters;

        encounters = new string[] {"Orc Party"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"Orc Patrol"};
        td.AddEncounterSet(encounters);
        // A two-title set, so the player chooses between the Press-Gang and a second Patrol at
        // this step.
        encounters = new string[] {"Orc Press-Gang","Orc Patrol"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"Necrorkancy"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"Necrorkancy","Orc Press-Gang"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"Orc Patrol"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"Orc Boss Fight"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"ORC SMASH"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"Undead Band"};
        td.AddEncounterSet(encounters);
        encounters = new string[] {"Orc Boss Fight","ORC SMASH"};
        td.AddEncounterSet(encounters);
        // Five identical three-way sets, which brings the total to 16 sets before the dragon is
        // added.
        for (int i = 0; i < 5; i++)
        {
            encounters = new string[] {"ORC SMASH","Undead Band","Orc Boss Fight"};
            td.AddEncounterSet(encounters);
        }
        // The final set holds only the dragon, so the last step offers no choice.
        encounters = new string[] {"The Dragon"};
        td.AddEncounterSet(encounters);

    }

}
