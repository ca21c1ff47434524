/*
 * Toggles a button panel between collapsed and expanded by tweening its height, and flips an arrow
 * icon 180 degrees on each click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class TopOpen : CCButtonClickBehaviour
{
    [SerializeField] RectTransform btns_;
    [SerializeField] RectTransform icon_;

	bool isOpen_;

	float startSize_;
	void Start()
	{
		// Heights above 100 count as open; a panel that starts closed expands to a default of 530.
		isOpen_ = btns_.sizeDelta.y > 100;

        if(!isOpen_)
			icon_.Rotate(new Vector3(0, 0, 180));

        if (btns_.sizeDelta.y > 100)
        {
            startSize_ = btns_.sizeDelta.y;
        }
        else
        {
            startSize_ = 530f;
        }

	}

	protected override IEnumerator SyncClick ()
	{
        yield return new WaitForEndOfFrame ();

		// Stopping running actions first keeps a half-finished resize from fighting the new one.
		btns_.stopAllAction();
		if (isOpen_)
		{
			btns_.runAction(new CCEaseExponentialOut(new CCResizeToAP(new Vector2(btns_.sizeDelta.x, 0), 0.15f)));
		}
		else
		{
			btns_.runAction(new CCEaseBackOut(new CCResizeToAP(new Vector2(btns_.sizeDelta.x, startSize_), 0.15f)));
		}


		icon_.Rotate(new Vector3(0, 0, 180));
		isOpen_ = !isOpen_;
	}
}
