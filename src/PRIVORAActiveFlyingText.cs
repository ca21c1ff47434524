/*
 * Shows a timed on-screen banner for one team, with a baller name in that team's colour and a text
 * line. disPlayExtend stores the name first, and display reads it: display activates the object,
 * draws it above its siblings, anchors it near the top-left or top-right edge, and schedules
 * stopDisplay after 1.667 seconds. stopDisplay cancels that pending call, sets stop and hides the
 * object. The stop flag also ends the wait loop in i_display, a slide-in, hold and slide-out
 * animation of the text that hides the object when it finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAActiveFlyingText : MonoBehaviour
{
	[SerializeField]
	private Text teamABallerNameText_;

	[SerializeField]
	private Text teamBBallerNameText_;

	private string ballerName;

	[SerializeField]
	protected Text text_;

	/// <summary>
	/// Team A labels are green and team B labels red; any team that is not the manager's teamB gets
	/// the team A colour and left-side placement.
	/// </summary>
	protected Color teamAColor = new Color(0f, 1f, 0f, 1f);

	protected Color teamBColor = new Color(1f, 0f, 0f, 1f);

	protected PRIVORATeam team_;

	protected RectTransform rectTrans_;

	protected bool stop;

	protected virtual void Awake()
	{
		this.rectTrans_ = (base.transform as RectTransform);
	}

	public virtual void disPlayExtend(string name)
	{
		this.ballerName = name;
	}

	public virtual void display(string text, PRIVORATeam team)
	{
		this.team_ = team;
		this.stop = false;
		base.gameObject.SetActive(true);
		base.transform.SetAsLastSibling();
		// Only the label on the owning team's side shows the name; the other side's label is
		// cleared.
		if(this.team_ == PRIVORACoreGameManager.current.teamB)
		{
			this.teamBBallerNameText_.color = this.teamBColor;
			this.teamBBallerNameText_.text = this.ballerName;
			this.teamABallerNameText_.text = "";
		}
		else
		{
			this.teamABallerNameText_.color = this.teamAColor;
			this.teamABallerNameText_.text = this.ballerName;
			this.teamBBallerNameText_.text = "";
		}
		this.text_.text = text;
		if(this.team_ == PRIVORACoreGameManager.current.teamB)
		{
			// Both sides use a 110 inset from the top; team B is then inset 180 from the right
			// edge and team A 180 from the left, each 100 in size.
			this.rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 110f, 100f);
			this.rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 180f, 100f);
		}
		else
		{
			this.rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 110f, 100f);
			this.rectTrans_.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 180f, 100f);
		}
		base.Invoke("stopDisplay", 1.667f);
	}

	public virtual void stopDisplay()
	{
		base.CancelInvoke("stopDisplay");
		this.stop = true;
		base.gameObject.SetActive(false);
	}

	protected virtual IEnumerator i_display(string text)
	{
		// Null or empty text ends the coroutine at once, leaving the object active.
		if(string.IsNullOrEmpty(text))
		{
			yield break;
		}
		if(this.team_ == PRIVORACoreGameManager.current.teamB)
		{
			this.text_.color = this.teamBColor;
		}
		else
		{
			this.text_.color = this.teamAColor;
		}
		this.text_.text = text;
		var rectTransGameObj = this.text_.transform as RectTransform;
		var rectTransParentGameObj = this.text_.transform.parent.parent as RectTransform;
		// The text's grandparent is moved to x = -460, keeping its current y, before the animation
		// starts.
		rectTransParentGameObj.anchoredPosition = new Vector2(-460f, rectTransParentGameObj.anchoredPosition.y);
		WaitForEndOfFrame wait = new WaitForEndOfFrame();
		yield return wait;
		float time = 0.5f;
		float stayTime = 1f;
		float invisiableTime = 0.5f;
		// The text moves to x = 100 over 0.5 s, holds 1 s, then moves to x = -100 over 0.5 s,
		// keeping its y.
		TransformExtend.runActions(rectTransGameObj, new CCMoveToAP(new Vector2(100f, rectTransGameObj.anchoredPosition.y), time), new CCDelayTime(stayTime), new CCMoveToAP(new Vector2(-100f, rectTransGameObj.anchoredPosition.y), invisiableTime));
		// Counts CMM deltaTime up to 0.5 + 1 + 0.5 = 2 seconds, stopping early once stopDisplay
		// sets stop.
		for(float t = 0f, timeAll = time + stayTime + invisiableTime; t < timeAll && !this.stop; t += CMM.current.deltaTime)
		{
			yield return wait;
		}
		this.gameObject.SetActive(false);
		rectTransGameObj = null;
		yield break;
	}
}
