/*
 * OnCollisionEnter has an empty body, so hits trigger no action.
 */
using UnityEngine;

public class GoalmouthNetController : MonoBehaviour {
  private void OnCollisionEnter(Collision collision) {
   
  }
}
