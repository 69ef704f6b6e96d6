/*
 * Moves a UI element along an arc under a constant downward pull while it spins, with the spin
 * slowing every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSplosion : MonoBehaviour {
    public Vector2 velocity = new Vector2 (-10, 2);
    float rotSpeed = -360;

    void Start () {
        // Spin direction follows horizontal travel, so leftward velocity gives positive rotation.
        if (velocity.x < 0) {
            rotSpeed = -rotSpeed;
        }
    }

    void Update () {
        velocity += new Vector2 (0, -100) * Time.deltaTime;
        GetComponent<RectTransform> ().anchoredPosition += velocity * Time.deltaTime;
        GetComponent<RectTransform> ().Rotate (new Vector3 (0, 0, rotSpeed * Time.deltaTime));
        // The decay is per frame rather than per second, so the slowdown depends on frame rate.
        rotSpeed *= 0.99f;
    }
}
