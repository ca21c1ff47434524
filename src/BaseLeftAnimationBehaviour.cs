/*
 * Slides this object between startPos (x -109) and endPos (x 120) at the same y. It activates the
 * object before showing and deactivates it after hiding; isShow_ turns repeated calls into no-ops.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseLeftAnimationBehaviour : MonoBehaviour
{
    private Vector3 endPos = new Vector3(120, 286, 0);
    private Vector3 startPos = new Vector3(-109, 286, 0);
    protected bool isShow_;


    public void show()
    {
        if (!this.isShow_)
        {
            // Stopping running actions first keeps an unfinished hide sequence from deactivating
            // the object once it has been shown again.
            TransformExtend.stopAllAction(base.transform);
            base.transform.gameObject.SetActive(true);
            this.isShow_ = true;
            TransformExtend.runAction(base.transform, new CCEaseExponentialOut(new CCMoveToAP(this.endPos, 0.5f)));
        }
    }

    public void hide()
    {
        if (this.isShow_)
        {
            this.isShow_ = false;
            // Deactivation is the sequence's last step, so it runs only after the move back
            // completes.
            TransformExtend.runAction(base.transform, new CCSequence(new CCFiniteTimeAction[] { new CCEaseExponentialOut(new CCMoveToAP(this.startPos, 0.5f)), new CCCallFunc(delegate {
                base.transform.gameObject.SetActive(false);
            }) }));
        }
    }
}
