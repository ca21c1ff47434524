/*
 * Bounces the match football off this collider, reversing its direction.
 */
using UnityEngine;

public class AudienceController : MonoBehaviour {
  private void OnCollisionEnter(Collision collision) {
    if (CoreGameManager.current.football.gameObject == collision.gameObject) {
      // Normalizing first makes the new speed 4 whatever the impact speed.
      var velocity = collision.rigidbody.velocity.normalized;
      velocity = -velocity*4;
      collision.rigidbody.velocity = velocity;
    }
  }
}
