/*
 * Declares GuideComponent, an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

public class GuideComponent : MonoBehaviour {
}
