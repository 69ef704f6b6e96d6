/*
 * Keeps a list of conditions and, on UpdateConditions, writes them one per line into the Text on
 * the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConditionBox : MonoBehaviour
{
    public List<Condition> conditions = new List<Condition>();

    public void UpdateConditions()
    {
        GetComponent<Text>().text = string.Join("\n", conditions);
    }
}
