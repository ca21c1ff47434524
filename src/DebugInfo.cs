/*
 * Holds one public Text field, set in the Inspector; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugInfo : MonoBehaviour {
	public Text text;
}
