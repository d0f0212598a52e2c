using UnityEngine;

public class Invisible : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Clicking only deactivates the object, so it can be reactivated later.
	/// </summary>
	void OnClick ()
	{
		gameObject.SetActive (false);
	}
}
