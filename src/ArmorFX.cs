using UnityEngine;

/// <summary>
/// Destroys its own game object 1.5 seconds after it starts.
/// </summary>
public class ArmorFX : MonoBehaviour {
  void Start() {
    transform.runActions(
      new CCDelayTime(1.5f),
      new CCCallFunc(end)
    );
  }

  void end() {
    Object.DestroyImmediate(gameObject);
  }
}
