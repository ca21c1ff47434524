using UnityEngine;

/// <summary>
/// Behaviour with empty Start and Update. Adding it to an object changes nothing.
/// </summary>
public class PRIVORANewGameResultScore : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
