/*
 * Receives collision-enter events; the handler is empty, so collisions trigger nothing here.
 */
using UnityEngine;

public class PRIVORAGoalmouthNetController : MonoBehaviour
{
	private void OnCollisionEnter(Collision collision)
	{
	}
}
