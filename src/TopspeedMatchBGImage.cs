using UnityEngine;

/// <summary>
/// Component whose Start and Update are empty, so it adds no runtime behaviour.
/// </summary>
public class TopspeedMatchBGImage : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
