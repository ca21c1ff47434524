/*
 * Briefly flashes a message comparing an old and a new lineup strength, then hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineupTip : MonoBehaviour
{
    [SerializeField]
    private Text text_;
    [SerializeField]
    private Image bgImage_;

    
	public void show(int oldValue,int newValue)
	{
		string text = l.localize("阵容实力保持不变");
        text_.color = Color.yellow;
        // Example: old 1200 and new 1250 show green text with 50; equal values keep the yellow
        // no-change text.
        if (newValue > oldValue) {
            text_.color = Color.green;
            text = string.Format(l.localize("阵容实力上升了<color=white> {0} </color>点"), newValue - oldValue);
		} else if (newValue < oldValue) {
            text_.color = Color.red;
            text = string.Format(l.localize("阵容实力下降了<color=white> {0} </color>点"), oldValue - newValue);
		} 
        text_.text = text;
		this.gameObject.SetActive (true);
		// Stopping running actions and resetting alpha to zero lets a repeated call restart the
		// fade-in, hold and fade-out sequence, which ends by deactivating the object.
		this.transform.stopAllAction ();
		this.transform.CCSetAllAlpha (0);
		this.transform.runActions (new CCFiniteTimeAction[]
			{
				new CCFadeAllTo (0.96f, 0.35f),
				new CCDelayTime (0.5f),
				new CCFadeAllTo (0f, 0.35f),
				new CCCallFunc (() => {
					this.gameObject.SetActive(false);
				})
			}
		);
	}
}
