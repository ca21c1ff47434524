using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

/// <summary>
/// Has no behaviour; both Unity callbacks are empty.
/// </summary>
public class CCAutoSetScrollLayoutSize : MonoBehaviour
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
