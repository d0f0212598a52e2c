/*
 * Scales this object once at start to the screen's pixel width and height.
 */
using UnityEngine;

class AdjustSize:MonoBehaviour
{
	void Start()
	{
		transform.localScale = new Vector3(Screen.width, Screen.height, 1.0f);
	}
}
