// The start: loads the scene, runs its frames and plays the game by typed commands, printing what
// the scene's texts show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The scene must be built before any frame runs.
        Scene.Load();
        RunAndShow();
        Console.WriteLine("Commands: look, pick N, play N (on the monsters), play N M (on monster M), quit");

        string line;
        // ReadLine gives null at the end of input, which ends the game just as quit does.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;

            // Frames run only after a command that did something; a complaint leaves the scene
            // untouched and prints nothing more.
            string complaint = Do(words);
            if (complaint != null)
                Console.WriteLine(complaint);
            else
                RunAndShow();
        }
    }

    /// <summary>Carries out a command; a complaint when there is nothing behind it.</summary>
    static string Do(string[] words)
    {
        // These lists are built in the same child order that RunAndShow prints, so N and M count
        // as the last screen showed them.
        List<Transform> offered = Children(GameObject.Find("Encounter Choices"));
        List<Transform> hand = Children(Utilities.PlayerHand());
        List<Monster> monsters = GameManager.instance.AllMonsters();
        int n = 0, m = 0;
        // True only if the second word parses and, when there is a third, it parses too. For "play
        // 2 3", n is 2 and m is 3. For "play 2", m stays 0 and is not used. For "play 2 x" or
        // "pick a", this is false and the command falls through to the complaint at the end.
        bool numbers = words.Length > 1 && int.TryParse(words[1], out n) && (words.Length < 3 || int.TryParse(words[2], out m));

        // Look takes no argument; returning null just runs frames and shows the screen again.
        if (words[0] == "look" && words.Length == 1)
            return null;
        if (words[0] == "pick" && words.Length == 2 && numbers)
        {
            // Only a card that still has its button can be clicked.
            if (n < 1 || n > offered.Count || offered[n - 1].GetComponent<Button>() == null)
                return "There is no offered encounter " + words[1] + ".";
            offered[n - 1].GetComponent<TravelCard>().Clicked();
            return null;
        }
        if (words[0] == "play" && (words.Length == 2 || words.Length == 3) && numbers)
        {
            if (n < 1 || n > hand.Count)
                return "There is no card " + words[1] + " in your hand.";
            GameObject container = GameObject.Find("Monster Container");
            Card card = hand[n - 1].GetComponent<Card>();
            // With two words, the card is dropped on the monster container itself. With three, the
            // chosen monster comes first under the pointer and the container after it, so Drop
            // moves the mouse to the monster.
            if (words.Length == 2)
                Scene.Drop(card, container);
            else if (m < 1 || m > monsters.Count)
                return "There is no monster " + words[2] + ".";
            else
                Scene.Drop(card, monsters[m - 1].gameObject, container);
            return null;
        }
        // Also catches a known verb with the wrong number of words or non-numbers, such as "pick 1
        // 2" or "look 3".
        return "Unknown command: " + string.Join(" ", words) + " (try look, pick N, play N, play N M, quit)";
    }

    /// <summary>
    /// Gives direct children only, in sibling order. A null parent gives an empty list, which
    /// happens when Find does not see the object because it is inactive or absent; for example,
    /// there are no offered encounters while the picker is closed.
    /// </summary>
    static List<Transform> Children(GameObject parent)
    {
        List<Transform> children = new List<Transform>();
        if (parent != null)
        {
            for (int i = 0; i < parent.transform.childCount; i++)
                children.Add(parent.transform.GetChild(i));
        }
        return children;
    }

    /// <summary>Two seconds of frames, then the screen.</summary>
    static void RunAndShow()
    {
        // 120 frames of 1/60 s make the two seconds.
        for (int i = 0; i < 120; i++)
            PlayerLoop.Frame(1 / 60f);

        Console.WriteLine();
        // An empty condition text adds nothing after the endurance value.
        Console.WriteLine("Endurance: " + TextOf(GameObject.Find("Endurance").transform) + Listed(GameObject.Find("Player Conditions").transform));
        List<Transform> encounters = Children(GameObject.Find("In-Play Encounter"));
        // Only the last child is shown, that is, the one attached most recently.
        if (encounters.Count > 0)
            Console.WriteLine("Encounter: " + TextOf(encounters[encounters.Count - 1].Find("Title")));

        List<Monster> monsters = GameManager.instance.AllMonsters();
        for (int i = 0; i < monsters.Count; i++)
        {
            Transform monster = monsters[i].transform;
            // A monster with empty speech gets no "says" part.
            string speech = TextOf(monster.Find("Speech"));
            Console.WriteLine("  Monster " + (i + 1) + ": " + TextOf(monster.Find("Title")) + ", " + TextOf(monster.Find("Hit Points")) + " HP"
                + (string.IsNullOrEmpty(speech) ? "" : ", says \"" + speech + "\"") + Listed(monster.Find("Conditions")));
        }

        List<Transform> hand = Children(Utilities.PlayerHand());
        for (int i = 0; i < hand.Count; i++)
        {
            Transform card = hand[i];
            string stat = "";
            // An active Stat-Attack marker wins; otherwise an active Stat-Buff marker; with
            // neither active, no stat is printed.
            if (card.Find("Stat-Attack").gameObject.activeSelf)
                stat = ", attack " + TextOf(card.Find("Stat Text"));
            else if (card.Find("Stat-Buff").gameObject.activeSelf)
                stat = ", buff " + TextOf(card.Find("Stat Text"));
            Console.WriteLine("  Card " + (i + 1) + ": " + TextOf(card.Find("Title")) + " (" + TextOf(card.Find("Type")) + "), cost "
                + TextOf(card.Find("Stat-Energy/Energy Text")) + stat);
        }

        List<Transform> offered = Children(GameObject.Find("Encounter Choices"));
        for (int i = 0; i < offered.Count; i++)
            Console.WriteLine("  Offered " + (i + 1) + ": " + TextOf(offered[i].Find("Title")));

        // childCount counts inactive children too, so the cards that Deck.AddCard hid are counted.
        Console.WriteLine("Deck " + Utilities.PlayerDeck().transform.childCount + ", discard " + Utilities.PlayerDiscard().transform.childCount);
        foreach (string screen in new[] { "Win Screen", "Lose Screen" })
        {
            // An end screen is found only once it has been activated, since Find skips inactive
            // objects.
            if (GameObject.Find(screen) != null)
                Console.WriteLine(TextOf(GameObject.Find(screen).transform.Find("Title")));
        }
    }

    static string TextOf(Transform t)
    {
        // Expects a Text component on t.
        return t.GetComponent<Text>().text;
    }

    /// <summary>The conditions a box lists, on one line.</summary>
    static string Listed(Transform conditionBox)
    {
        // For example, "a\nb" gives " [a, b]", and an empty text gives "".
        string text = TextOf(conditionBox);
        return string.IsNullOrEmpty(text) ? "" : " [" + text.Replace("\n", ", ") + "]";
    }
}
