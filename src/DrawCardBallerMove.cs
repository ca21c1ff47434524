/*
 * Moves this object by the animator's root motion each frame, minus its x component, while keeping
 * it turned toward the target.
 */
using UnityEngine;

public class DrawCardBallerMove : MonoBehaviour
{
    public Animator animator_;
    public bool rootMove;

    [SerializeField]
    protected GameObject target;
	// Use this for initialization
	void Start () {
        rootMove = true;
        animator_.applyRootMotion = rootMove;
	}
    public virtual void OnAnimatorMove()
    {
        Vector3 rootDelta = animator_.deltaPosition;
        // Zeroing x means the animation can move the object only along y and z.
        rootDelta.x = 0f;
        this.transform.LookAt(target.transform);
        transform.position += rootDelta;
    }
}
