using UnityEngine;
using UnityEngine.UI;

public class Monster : MonoBehaviour
{
    public string title;
    public string description;
    public int hitPoints;
    public int attack;
    public MonsterType type;
    public bool undead;
    // One slot per timed ability; the actions read and reset it, the monster turn counts it down.
    public int[] cooldown = new int[1];
    public string animationToUse = "Attack";
    public System.Action<Monster> onMonsterAction;

    void Start()
    {
        transform.Find("Title").GetComponent<Text>().text = title;
        transform.Find("Description").GetComponent<Text>().text = description;
    }

    void Update()
    {
        transform.Find("Hit Points").GetComponent<Text>().text = hitPoints.ToString();
    }

    public void DoMonsterSpeech(string speech)
    {
        transform.Find("Speech").GetComponent<Text>().text = speech;
    }

    public void DamageMonster(int dmg, bool melee)
    {
        hitPoints -= dmg;
        if (hitPoints <= 0)
        {
            // Leaves the Monster Container at once, so it no longer counts as in play.
            transform.SetParent(null);
            Destroy(gameObject);
        }
    }

    public void HealMonster(int amount)
    {
        hitPoints += amount;
    }
}
