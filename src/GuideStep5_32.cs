/*
 * A hand-position click sends OnEnterClickClick to the YoungCupMatchBoard found under the parent,
 * then closes this view.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_32 : GuideStep
{
	// Use this for initialization
	void Start ()
    {
	
	}

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        transform.parent.GetComponentInChildren<YoungCupMatchBoard>().SendMessage("OnEnterClickClick");
        UIExtend.CCClose(transform, true);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
