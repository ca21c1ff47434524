using UnityEngine;

/// <summary>
/// Camera fade component that GM carries (GM.cameraFade).
/// </summary>
public class CCCameraFade : MonoBehaviour
{
}
