/*
 * Closing step for guide 5101. Start runs a CCFadeTo on the left board and closes this view when
 * the fade ends.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_101 : GuideStep
{
    [SerializeField]
    public GameObject leftBoard;
    [SerializeField]
    public GameObject rightBoard;
    public GuideJiuDian parent_;
	// Use this for initialization
	protected override void Awake () {
        guideId = 5101;
        base.Awake();
	}

	void Start () {
        leftBoard.transform.runAction(new CCSequence(
            new CCFadeTo(0, 2f),
            new CCCallFunc(() =>
            {
                // This is the last action in the sequence, so the view closes only after the fade
                // step completes.
                UIExtend.CCClose(transform, true);
            }))
        );
	}

    protected override IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
