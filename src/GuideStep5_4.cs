/*
 * Guide view for step 504 that moves a finger toward targetPosImg in an endless loop. Start waits
 * 0.5 s before it shows the finger and begins the loop. SetTx lets callers show or hide rightTx_.
 * Update closes the view once needGuide(504) is true, and first sends a guide task id unless the
 * reset state is set.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_4 : GuideStepEvents
{
    public GameObject finger_;

    public GameObject targetPos;

    public GameObject rightBoard;

    public GameObject targetPosImg;

    public GameObject rightTx_;

    // Use this for initialization
    private void Awake()
    {
    }

    public void SetTx(bool isTx)
    {
        rightTx_.SetActive(isTx);
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);

        if (finger_ != null)
        {

            finger_.SetActive(true);

            // The world position is kept so that each pass can snap the finger back to where it
            // began.
            Vector3 oldPos = finger_.transform.position;

            // The target is turned into the space of the finger's parent, so CCMoveTo is given local
            // coordinates.
            Transform fingerParent = finger_.transform.parent;
            Vector3 targetPosConvert = fingerParent != null
                ? fingerParent.InverseTransformPoint(targetPosImg.transform.position)
                : targetPosImg.transform.position;

            // Each repeat moves for 2 s and then jumps back to oldPos, so every pass starts from
            // the same place.
            finger_.transform.runAction(
                new CCRepeatForever(
                    new CCSequence(
                        new CCMoveTo(targetPosConvert, 2),
                        new CCCallFunc(() =>
                        {
                            finger_.transform.position = oldPos;
                        }
                        )
                    )
                )
            );
        }
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(504))
        {
            //捏造上阵任务
            if (!GM.current.playerClub.getResetState())
            {
                GM.current.SendGuideTaskId("托雷斯上阵");
            }
            UIExtend.CCClose(transform, true);
        }
    }
}
