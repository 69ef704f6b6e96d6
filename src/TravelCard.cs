/*
 * A clickable encounter card: Start writes its title and description into its child Text objects,
 * and Clicked commits the choice. Clicked hides the picker, fires the draw callback and stores the
 * completion callback on GameManager for later. It then moves every sibling card into the discard
 * pile and this card into the in-play area.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TravelCard : MonoBehaviour {
    public string title;
    public string description;
    public System.Action onCardDrawn;
    public System.Action onEncounterComplete;

    void Start () {
        transform.Find ("Title").GetComponent<Text> ().text = title;
        transform.Find ("Description").GetComponent<Text> ().text = description;
    }

    void Update () {

    }

    public void Clicked () {
        Destroy (GetComponent<Button> ()); // Clicking cards twice messes things up

        GameObject discard = GameObject.Find ("Travel Card Discard");
        GameObject.Find ("Encounter Picker").SetActive (false);

        onCardDrawn.Invoke ();

        GameManager.instance.pendingEncounterReward = onEncounterComplete;

        // Siblings are collected before reparenting because moving children while indexing them
        // would shift the indices.
        List<Transform> others = new List<Transform> ();
        for (int i = 0; i < transform.parent.childCount; i++) {
            Transform other = transform.parent.GetChild (i);
            if (other != transform) {
                others.Add (other);
            }
        }
        foreach (Transform other in others) {
            other.SetParent (discard.transform);
            // Discarded cards lose their Button so they can no longer be clicked.
            Destroy (other.GetComponent<Button> ());
            other.localPosition = Vector3.zero;
            other.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
        }

        transform.SetParent (GameObject.Find ("In-Play Encounter").transform);
        transform.localPosition = Vector3.zero;
        transform.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
    }
}
