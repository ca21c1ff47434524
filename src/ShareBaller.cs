using UnityEngine;

/// <summary>
/// Marker component whose transform holds one posed player model.
/// </summary>
public class ShareBaller : MonoBehaviour
{

}
