using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public Dictionary<string, Monster> monsterDatabase;
    public Dictionary<string, Card> cardDatabase;
    public ConditionBox playerConditionBox;

    /// <summary>
    /// The picked encounter's completion callback, run once its monsters are all gone.
    /// </summary>
    public System.Action pendingEncounterReward;
    public bool isMonsterTurn;
    public int quickCasts;
    public int endurance;
    public int handSize = 5;

    public Text enduranceText;
    public GameObject textSplosionPrefab;
    public GameObject winScreen;
    public GameObject loseScreen;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// With no monster in play and the picker closed, the cleared encounter pays out and the next
    /// set is offered. On the first frame this opens the first choice of the run.
    /// </summary>
    void Update()
    {
        enduranceText.text = endurance.ToString();

        if (IsPaused() || AllMonsters().Count > 0 || GameObject.Find("Encounter Picker") != null)
            return;

        if (pendingEncounterReward != null)
        {
            System.Action reward = pendingEncounterReward;
            pendingEncounterReward = null;
            reward();
        }

        // The reward may have ended the run.
        if (IsPaused())
            return;

        StartPlayerTurn();
        GameObject.Find("Travel Card Container").GetComponent<TravelDeck>().DrawTravelCard();
    }

    public bool IsPaused()
    {
        return Time.timeScale == 0;
    }

    public List<Monster> AllMonsters()
    {
        return new List<Monster>(GameObject.Find("Monster Container").transform.GetComponentsInChildren<Monster>());
    }

    public void SpawnMonster(string title)
    {
        // Delegates are set on the copy by hand, as instantiating copies serialized fields only.
        Monster prototype = monsterDatabase[title];
        Monster monster = Instantiate(prototype, GameObject.Find("Monster Container").transform);
        monster.onMonsterAction = prototype.onMonsterAction;
        monster.gameObject.SetActive(true);
    }

    /// <summary>
    /// Every monster in play acts, then the player's turn starts. A stunned monster only shakes off
    /// the stun. Cooldowns count down after the action.
    /// </summary>
    public void EndPlayerTurn()
    {
        isMonsterTurn = true;

        foreach (Monster monster in AllMonsters())
        {
            ConditionBox conditionBox = monster.GetComponentInChildren<ConditionBox>();
            if (!conditionBox.conditions.Remove(Condition.Stunned))
            {
                monster.onMonsterAction(monster);
                monster.GetComponent<Animator>().SetTrigger(monster.animationToUse);
                for (int i = 0; i < monster.cooldown.Length; i++)
                    monster.cooldown[i]--;
            }
            conditionBox.UpdateConditions();
        }

        StartPlayerTurn();
    }

    void StartPlayerTurn()
    {
        isMonsterTurn = false;

        Transform hand = Utilities.PlayerHand().transform;
        while (hand.childCount < handSize && DrawCard(hand))
            ;

        foreach (Card card in hand.GetComponentsInChildren<Card>())
        {
            if (card.onTurnStart != null)
                card.onTurnStart(card);
        }
    }

    /// <summary>
    /// Draws a random card of the deck into the hand; an empty deck first takes back the whole
    /// discard. False when there is nothing left to draw.
    /// </summary>
    bool DrawCard(Transform hand)
    {
        Transform deck = Utilities.PlayerDeck().transform;
        Transform discard = Utilities.PlayerDiscard().transform;
        if (deck.childCount == 0)
        {
            while (discard.childCount > 0)
                discard.GetChild(0).SetParent(deck);
        }
        if (deck.childCount == 0)
            return false;

        Card card = deck.GetChild(Random.Range(0, deck.childCount)).GetComponent<Card>();
        card.transform.SetParent(hand);
        card.gameObject.SetActive(true);
        if (card.onDrawn != null)
            card.onDrawn(card);
        return true;
    }

    /// <summary>
    /// The cards in hand may change the damage first; they see the monster, so its type.
    /// </summary>
    public void DamagePlayer(int damage, Monster monster)
    {
        foreach (Card card in Utilities.PlayerHand().transform.GetComponentsInChildren<Card>())
        {
            if (card.onPlayerDamaged != null)
                damage = card.onPlayerDamaged(card, monster, damage);
        }
        LoseEndurance(damage, true);
    }

    public void LoseEndurance(int amount, bool animate)
    {
        endurance -= amount;

        if (animate)
        {
            GameObject splosion = Instantiate(textSplosionPrefab, enduranceText.transform);
            splosion.GetComponent<Text>().text = "-" + amount;
            Destroy(splosion, 2);
        }

        if (endurance <= 0)
        {
            loseScreen.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void DiscardRandomCard(bool animate)
    {
        Transform hand = Utilities.PlayerHand().transform;
        if (hand.childCount == 0)
            return;

        Card card = hand.GetChild(Random.Range(0, hand.childCount)).GetComponent<Card>();
        Deck discard = Utilities.PlayerDiscard().GetComponent<Deck>();
        if (animate)
        {
            // Lifted above the hand, the card flies to the discard and joins it on arrival.
            card.transform.SetParent(GameObject.Find("Bounds").transform);
            card.StartMoveAnimation(discard.transform.position, discard.AddCard);
        }
        else
            discard.AddCard(card);
    }

    /// <summary>
    /// The four are the weights of Common, Rare, Epic and Legendary (gold) loot.
    /// </summary>
    public void DoLootCard(int common, int rare, int epic, int gold = 0)
    {
        int roll = Random.Range(0, common + rare + epic + gold);
        Rarity rarity = Rarity.Legendary;
        if (roll < common)
            rarity = Rarity.Common;
        else if (roll < common + rare)
            rarity = Rarity.Rare;
        else if (roll < common + rare + epic)
            rarity = Rarity.Epic;

        List<string> titles = new List<string>();
        foreach (Card card in cardDatabase.Values)
        {
            if (card.rarity == rarity)
                titles.Add(card.title);
        }
        Utilities.PlayerDiscard().GetComponent<Deck>().AddCard(CreateCard(titles[Random.Range(0, titles.Count)]));
    }

    public Card CreateCard(string title)
    {
        // Delegates are copied by hand, as instantiating copies serialized fields only.
        Card card = Instantiate(cardDatabase[title]);
        card.CopyActionsFrom(cardDatabase[title]);
        return card;
    }

    public void WinScreen()
    {
        winScreen.SetActive(true);
        Time.timeScale = 0;
    }
}
