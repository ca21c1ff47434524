/*
 * Lays out one large chat bubble. It fills the message and time text, sizes the background around
 * the text, and reports a row height for the list.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using UniLinq;

public class PRIVORAChatBigTextPart : MonoBehaviour {

	[SerializeField]
	protected Text message_;

	[SerializeField]
	protected RectTransform messageBg_;

	[SerializeField]
	protected Text timeText_;

	protected float minHight = 60;

	protected float addX = 20;

	protected float addY = 40;

	public void LoadData(PRIVORAChatData data)
	{
        message_.text = data.getChatText();
		timeText_.text = data.getCTime();
        // Forces the fitter to resize the text now, so the sizeDelta read below reflects the new
        // message rather than the previous one.
        message_.GetComponent<ContentSizeFitter>().SetLayoutVertical();
		Vector2 v = message_.GetComponent<RectTransform>().sizeDelta;
        // The background is the text size plus padding: a 200×30 text gives a 220×70 background.
        messageBg_.GetComponent<RectTransform>().sizeDelta = new Vector2(v.x + addX, v.y + addY);
	}

	public float AutoHeight
	{
		get
		{
			float v = messageBg_.GetComponent<RectTransform>().sizeDelta.y;
			// The height is floored at minHight, so a 50-high background reports 60.
			if (v < minHight) {
				v = minHight;
			}
			return v; 
		}
	}

}
