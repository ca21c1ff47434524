using UnityEngine;

/// <summary>
/// The focus camera of the match scene, held by CoreGameManager.focusCameraController.
/// </summary>
public class FocusCameraController : MonoBehaviour
{
}
