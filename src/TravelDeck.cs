/*
 * Holds encounter card templates keyed by title and a queue of encounter sets built from them.
 * AddEncounterToDatabase registers templates, and AddEncounterSet clones the named templates as
 * inactive children of this object and enqueues the clones as one set. DrawTravelCard dequeues the
 * oldest set, moves its cards into the picker container and shows the picker. Templates must be
 * registered before a set names them, and OnEnable resets both collections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TravelDeck : MonoBehaviour {
    public GameObject travelCardPicker;
    public GameObject travelCardPickerContainer;

    public Dictionary<string, TravelCard> encounterDatabase;

    Queue<List<TravelCard>> encounterSets;

    private void OnEnable () {
        encounterDatabase = new Dictionary<string, TravelCard> ();
        encounterSets = new Queue<List<TravelCard>> ();
    }

    void Start () {
    }

    void Update () {

    }

    public void AddEncounterSet (string[] tc_names) {
        List<TravelCard> encounterSet = new List<TravelCard> ();
        foreach (string tc_name in tc_names) {
            encounterSet.Add (AddEncounterToDeck (tc_name));
        }
        encounterSets.Enqueue (encounterSet);
    }

    public void AddEncounterToDatabase (TravelCard tc) {
        // Titles are the keys, so registering a second card with the same title makes
        // Dictionary.Add throw.
        encounterDatabase.Add (tc.title, tc);
    }

    TravelCard AddEncounterToDeck (string name) {
        if (!encounterDatabase.ContainsKey (name)) {
            Debug.LogError ("No encounter card for: " + name);
            return null;
        }
        TravelCard tc = Instantiate (encounterDatabase[name].gameObject).GetComponent<TravelCard> ();
        // Instantiate copies only serialized fields, which leaves these delegate fields out, so
        // they are copied from the template.
        tc.onCardDrawn = encounterDatabase[name].onCardDrawn;
        tc.onEncounterComplete = encounterDatabase[name].onEncounterComplete;
        tc.transform.SetParent (transform);
        tc.gameObject.SetActive (false);
        return tc;
    }


    public void DrawTravelCard () {
        // With no queued set or no child cards, nothing is moved and the picker is still shown.
        if (transform.childCount > 0 && encounterSets.Count > 0) {
            List<TravelCard> encounterSet = encounterSets.Dequeue ();

            foreach (TravelCard tc in encounterSet) {
                if (tc == null) continue; // an unknown name left null in the set
                // Looks the card up again through its current sibling index among this object's
                // children.
                TravelCard card = transform.GetChild (tc.transform.GetSiblingIndex ()).GetComponent<TravelCard> ();
                card.transform.SetParent (travelCardPickerContainer.transform);
                card.transform.localPosition = Vector3.zero;
                card.transform.localScale = Vector3.one;
                card.gameObject.SetActive (true);
            }
        }
        travelCardPicker.SetActive (true);
    }
}
