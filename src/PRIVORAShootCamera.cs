/*
 * Empty MonoBehaviour with no members of its own; PRIVORAShootCameraLateral derives from it.
 */
using UnityEngine;

public class PRIVORAShootCamera : MonoBehaviour
{
}
