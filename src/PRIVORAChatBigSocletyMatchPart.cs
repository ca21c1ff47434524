/*
 * Fills a society match result with both sides' names, icons and scores and marks one side as the
 * winner.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatBigSocletyMatchPart : MonoBehaviour
{
	[SerializeField]
	protected Text name_;
	[SerializeField]
	protected Image avter_;
	[SerializeField]
	protected Text score;
	[SerializeField]
	protected GameObject win_;


	[SerializeField]
	protected Text nameVs_;
	[SerializeField]
	protected Image avterVs_;
	[SerializeField]
	protected Text scoreVs_;
	[SerializeField]
	protected GameObject winVs_;


	public void LoadSocietyMatch(PRIVORAChatSocietyMatchMsg msg)
	{
		name_.text = msg.societyName;
		var icon = PRIVORAEntityFactory.create<PRIVORASocietyIcons>(msg.supportClubId);
		avter_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(icon.societyResId);
		score.text = msg.societyScore.ToString();

		nameVs_.text = msg.societyNameVs;
		icon = PRIVORAEntityFactory.create<PRIVORASocietyIcons>(msg.supportClubIdVs);
		avterVs_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(icon.societyResId);
		scoreVs_.text = msg.societyScoreVs.ToString();

		// Exactly one winner marker is shown, and a tie goes to the Vs side: scores of 10 and 10
		// light winVs_ only.
		win_.SetActive(msg.societyScore > msg.societyScoreVs);
		winVs_.SetActive(msg.societyScore <= msg.societyScoreVs);

	}
}
