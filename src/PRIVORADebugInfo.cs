/*
 * Component that holds a single Text reference assigned in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORADebugInfo : MonoBehaviour
{
	public Text text;
}
