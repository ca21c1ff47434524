using UnityEngine;

/// <summary>
/// The highlight of a guide step: SetTarget moves and sizes this rect over the target, so the
/// hollow of the guide mask shows the element the player must tap.
/// </summary>
public class RectGuidanceController : MonoBehaviour
{
    public RectTransform target { get; private set; }

    public void SetTarget(RectTransform target)
    {
        this.target = target;
        var self = (RectTransform)transform;
        // The target's world corners give its centre and size whatever its pivot and parents.
        Vector3[] corners = new Vector3[4];
        target.GetWorldCorners(corners);
        self.position = (corners[0] + corners[2]) * 0.5f;
        Vector3 scale = self.lossyScale;
        self.sizeDelta = new Vector2((corners[2].x - corners[0].x) / scale.x, (corners[2].y - corners[0].y) / scale.y);
    }
}
