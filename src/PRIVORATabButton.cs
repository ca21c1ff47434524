using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks a tab; button is filled in by PRIVORATabs.Awake from the same object.
/// </summary>
public class PRIVORATabButton : MonoBehaviour
{
    public Button button;
}
