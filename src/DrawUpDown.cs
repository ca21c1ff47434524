using UnityEngine;

/// <summary>
/// Up and down arrows of a scrolling honor-room row.
/// </summary>
public class DrawUpDown : MonoBehaviour
{
}
