/*
 * When the match football hits this object, its velocity is reversed and rescaled to speed 4.
 */
using UnityEngine;

public class PRIVORAAudienceController : MonoBehaviour
{
	void OnCollisionEnter(Collision collision)
	{
		if(PRIVORACoreGameManager.current.football.gameObject == collision.gameObject)
		{
			Vector3 normalized = collision.rigidbody.velocity.normalized;
			normalized = -normalized;
			normalized *= 4f;
			collision.rigidbody.velocity = normalized;
		}
	}
}
