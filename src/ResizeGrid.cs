/*
 * Each frame, in the editor too, widens this layout to fit its children and rebuilds the parent
 * scroll view's layout.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ResizeGrid : MonoBehaviour {
    void Update () {
        RectTransform rt = GetComponent<RectTransform> ();
        HorizontalLayoutGroup hlg = GetComponent<HorizontalLayoutGroup> ();
        int columns = 1;
        int rows = Mathf.CeilToInt (transform.childCount / (float)columns);
        // Width is child count times (150 plus spacing), plus left and right padding; height is
        // unchanged.
        rt.sizeDelta = new Vector2 (rows * (150 + hlg.spacing) + hlg.padding.left + hlg.padding.right, rt.sizeDelta.y);
        transform.parent.GetComponent<ScrollRect> ().Rebuild (CanvasUpdate.Prelayout);
    }
}
