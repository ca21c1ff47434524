/*
 * Receives trigger-stay events on this collider; the handler is empty.
 */
using UnityEngine;

public class PRIVORAGoalmouthController : MonoBehaviour
{
	private void OnTriggerStay(Collider collder)
	{
	}
}
