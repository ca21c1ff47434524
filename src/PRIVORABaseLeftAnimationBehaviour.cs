/*
 * Slides the object in and out from the left at y 286. show activates it and eases it to x 120
 * over 0.5 seconds, and hide eases it back to x -109 and then deactivates it. isShow_ keeps
 * repeated show or hide calls from restarting the motion.
 */
using DG.Tweening;
using LitJson;
using SimpleJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PRIVORABaseLeftAnimationBehaviour : MonoBehaviour
{

    protected bool isShow_;
    private Vector3 endPos = new Vector3(120f, 286f, 0f);
    private Vector3 startPos = new Vector3(-109f, 286f, 0f);

    public void show()
    {

        if (!isShow_)
        {
            transform.stopAllAction();
            gameObject.SetActive(true);
            isShow_ = true;
            base.transform.runAction(new CCEaseExponentialOut(new CCMoveToAP(this.endPos, 0.5f)));
        }
    }

    public void hide()
    {
        // 动画
        if (isShow_)
        {
            // The flag is cleared before the slide starts, so show can run again while the hide
            // motion is still playing.
            isShow_ = false;
            base.transform.runAction(
                new CCSequence(
                    new CCFiniteTimeAction[]
                    {
                        new CCEaseExponentialOut(new CCMoveToAP(this.startPos, 0.5f)),
                        new CCCallFunc(()=>{
                            transform.gameObject.SetActive(false);
                        })
                    }
                )
            );
        }
    }
}
