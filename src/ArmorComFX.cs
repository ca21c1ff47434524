/*
 * Destroys its own game object 0.6 seconds after it starts, using a delayed action sequence.
 */
using UnityEngine;

public class ArmorComFX : MonoBehaviour {
  void Start() {
    transform.runActions(
      new CCDelayTime(0.6f),
      new CCCallFunc(end)
    );
  }

  void end() {
    Object.DestroyImmediate(gameObject);
  }
}
