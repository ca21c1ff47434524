using UnityEngine;

/// <summary>
/// The dark guide mask with a hollow over the element being taught.
/// </summary>
public class HollowOutMask : MonoBehaviour
{
}
