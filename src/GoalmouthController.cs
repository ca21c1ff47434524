/*
 * OnTriggerStay has an empty body, so overlaps trigger no action.
 */
using UnityEngine;

public class GoalmouthController : MonoBehaviour {
  void OnTriggerStay(Collider collder){
  }
}
