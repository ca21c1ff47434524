using UnityEngine;

/// <summary>
/// Camera rig of the drills that follows a target on the pitch. followPlayer keeps the rig at its
/// present offset from the target for the given number of seconds. The rig is current while it
/// exists in the scene.
/// </summary>
public class FollowPlayerAndVerticalLine : MonoBehaviour
{
    public static FollowPlayerAndVerticalLine current { get; private set; }

    private Transform target_;
    private Vector3 offset_;
    private float followTime_;

    private void Awake()
    {
        current = this;
    }

    private void OnDestroy()
    {
        if (current == this)
        {
            current = null;
        }
    }

    public void followPlayer(Transform target, float duration)
    {
        target_ = target;
        offset_ = transform.position - target.position;
        followTime_ = duration;
    }

    private void LateUpdate()
    {
        if (target_ == null || followTime_ <= 0f)
        {
            return;
        }
        followTime_ -= Time.deltaTime;
        transform.position = target_.position + offset_;
    }
}
