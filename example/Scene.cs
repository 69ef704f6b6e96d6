// The host's part, in place of the engine's scene and prefab assets: builds in code the objects the
// game's scripts find or bind, named as they find them, and hands the player's drags to the cards.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>Empties the engine's scene and builds the game's; the first frames start the run.</summary>
    public static void Load()
    {
        // Must come before any object is made, because each new GameObject adds its transform to
        // the loop's roots.
        PlayerLoop.Clear();

        // Prefabs sit under an inactive object, so they never run and Find never sees them.
        GameObject prefabs = Create("Prefabs", null);
        // Each prefab stays active itself, so an Instantiate clone attached outside this object is
        // active.
        prefabs.SetActive(false);

        // The child names here are the ones Program and the scripts look up by path.
        GameObject card = Create("Card", prefabs);
        card.AddComponent<CanvasGroup>();
        card.AddComponent<Card>();
        AddTexts(card, "Title", "Description", "Type");
        Create("Quick Action", card);
        Create("Card Glow", card).AddComponent<Image>();
        Create("Stat-Buff", card);
        Create("Stat-Attack", card);
        // Stat Text is a direct child of the card, not of a stat marker, so card.Find("Stat Text")
        // reaches it.
        AddTexts(card, "Stat Text");
        // Energy Text sits one level down and is read by the path "Stat-Energy/Energy Text".
        AddTexts(Create("Stat-Energy", card), "Energy Text");

        GameObject travelCard = Create("Travel Card", prefabs);
        // Replaces the constructor's plain Transform in place; children attached earlier would
        // move to the new one.
        travelCard.AddComponent<RectTransform>();
        travelCard.AddComponent<TravelCard>();
        travelCard.AddComponent<Button>();
        AddTexts(travelCard, "Title", "Description");

        GameObject monsterCard = Create("Monster Card", prefabs);
        monsterCard.AddComponent<Monster>();
        monsterCard.AddComponent<Animator>();
        AddTexts(monsterCard, "Title", "Description", "Hit Points", "Speech", "Conditions");
        // UpdateConditions writes into the Text on this same object, so the Conditions child needs
        // both components.
        monsterCard.transform.Find("Conditions").gameObject.AddComponent<ConditionBox>();

        GameObject textSplosion = Create("Text Splosion", prefabs);
        textSplosion.AddComponent<RectTransform>();
        textSplosion.AddComponent<Text>();
        textSplosion.AddComponent<TextSplosion>();

        GameObject game = Create("Game", null);
        GameManager gameManager = game.AddComponent<GameManager>();
        GameInitializer initializer = game.AddComponent<GameInitializer>();
        // The initializer gets references to the inactive prefabs, not copies of them.
        initializer.travelCardPrefab = travelCard;
        initializer.monsterCardPrefab = monsterCard;
        initializer.cardPrefab = card;
        Utilities utilities = game.AddComponent<Utilities>();
        // Each colour has alpha 1, because Color's fourth argument defaults to 1.
        utilities.colorCommon = new Color(0.8f, 0.8f, 0.8f);
        utilities.colorRare = new Color(0.2f, 0.4f, 1);
        utilities.colorEpic = new Color(0.6f, 0.2f, 0.8f);
        utilities.colorLegendary = new Color(1, 0.6f, 0);
        utilities.colorWound = new Color(0.8f, 0, 0);

        TravelDeck travelDeck = Create("Travel Card Container", null).AddComponent<TravelDeck>();
        // The picker is created active so that Encounter Choices can be made under it, then
        // deactivated. After that, Find("Encounter Picker") gives null and GameManager.Update is
        // not held back.
        travelDeck.travelCardPicker = Create("Encounter Picker", null);
        travelDeck.travelCardPickerContainer = Create("Encounter Choices", travelDeck.travelCardPicker);
        travelDeck.travelCardPicker.SetActive(false);
        Create("Travel Card Discard", null);
        Create("In-Play Encounter", null);
        // Positions matter because Drop moves the mouse to its target's position.
        Create("Monster Container", null).transform.position = new Vector3(500, 400, 0);

        GameObject handScroll = Create("Hand Scroll", null);
        handScroll.AddComponent<ScrollRect>();
        handScroll.transform.position = new Vector3(500, 100, 0);
        GameObject hand = Create("Player Hand", handScroll);
        // Create left the hand at world origin, with localPosition (-500, -100, 0), since
        // SetParent keeps world position. The replacing RectTransform starts with localPosition
        // zero, so the hand now sits at its parent's (500, 100, 0).
        hand.AddComponent<RectTransform>();
        HorizontalLayoutGroup layout = hand.AddComponent<HorizontalLayoutGroup>();
        layout.spacing = 10;
        layout.padding.left = 5;
        layout.padding.right = 5;
        hand.AddComponent<ResizeGrid>();

        // A card discarded with animation flies toward the discard's position, (950, 100, 0).
        Create("Player Deck", null).AddComponent<Deck>().transform.position = new Vector3(50, 100, 0);
        Create("Player Discard", null).AddComponent<Deck>().transform.position = new Vector3(950, 100, 0);
        // GameManager lifts a flying card under Bounds while it moves.
        Create("Bounds", null);

        gameManager.endurance = 100;
        // The object's name must be "Endurance", the name Program finds.
        gameManager.enduranceText = Create("Endurance", null).AddComponent<Text>();
        gameManager.textSplosionPrefab = textSplosion;
        GameObject playerConditions = Create("Player Conditions", null);
        playerConditions.AddComponent<Text>();
        // Its UpdateConditions writes into the Text added on the line before.
        gameManager.playerConditionBox = playerConditions.AddComponent<ConditionBox>();
        gameManager.winScreen = CreateEndScreen("Win Screen", "You have slain the dragon!");
        gameManager.loseScreen = CreateEndScreen("Lose Screen", "You are exhausted. Game over.");
    }

    static GameObject Create(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    static void AddTexts(GameObject parent, params string[] names)
    {
        foreach (string name in names)
            Create(name, parent).AddComponent<Text>();
    }

    static GameObject CreateEndScreen(string name, string title)
    {
        GameObject screen = Create(name, null);
        GameObject titleObject = Create("Title", screen);
        // The title text is fixed here; the screen shows nothing until GameManager activates it.
        titleObject.AddComponent<Text>().text = title;
        titleObject.AddComponent<BouncyText>();
        screen.SetActive(false);
        return screen;
    }

    /// <summary>
    /// Drags the card to the first of the objects under the pointer and drops it there, as the
    /// engine's event system delivers a drag: begin, drag with the mouse at the target, end.
    /// </summary>
    public static void Drop(Card card, params GameObject[] underPointer)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        card.OnBeginDrag(eventData);
        // With no object under the pointer, the mouse keeps its last position.
        if (underPointer.Length > 0)
            Input.mousePosition = underPointer[0].transform.position;
        card.OnDrag(eventData);
        // The hovered list is filled only before OnEndDrag, so only the drop sees the targets,
        // first one first.
        eventData.hovered.AddRange(underPointer);
        card.OnEndDrag(eventData);
    }
}
