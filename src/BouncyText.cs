using UnityEngine;

public class BouncyText : MonoBehaviour
{
	Vector3 orig;

	// Use this for initialization
	void Start ()
	{
		orig = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Bobs 10 units above and below the start position, using unscaled time.
		transform.position = orig + new Vector3(0, Mathf.Sin(Time.realtimeSinceStartup) * 10, 0);
	}
}
