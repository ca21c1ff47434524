/*
 * Flashes how lineup strength changed: green with the rise, red with the drop, yellow when
 * unchanged. It fades in to 0.96 alpha over 0.35 s, holds for 0.5 s, fades out over 0.35 s and
 * then deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupTip : MonoBehaviour {

	[SerializeField] private Text text_;
	[SerializeField] private Image bgImage_;

    public void show(int oldValue, int newValue)
    {
		string content = DFCI.DFClocalize("阵容实力保持不变");
		text_.color = Color.yellow;

        if (newValue > oldValue)
        {
			text_.color = Color.green;

			content = string.Format(DFCI.DFClocalize("阵容实力上升了<color=white> {0} </color>点"), newValue - oldValue);

        }
        else if(newValue < oldValue)
        {
			text_.color = Color.red;

			content = string.Format(DFCI.DFClocalize("阵容实力下降了<color=white> {0} </color>点"), oldValue - newValue);
        }

		text_.text = content;

		gameObject.SetActive (true);

		// Stopping earlier actions first keeps a previous call's deactivate callback from hiding
		// this new tip partway through.
		transform.stopAllAction ();
		UIDFCExtend.PRIVORASetAllAlpha(transform, 0f);

		transform.runActions(
			new CCFadeAllTo(0.96f, 0.35f),
			new CCDelayTime(0.5f),
			new CCFadeAllTo(0.0f, 0.35f),
			new CCCallFunc(() => {
				gameObject.SetActive(false);
			}));
    }
}
