/*
 * Shows a signing speech popup: the memo text and a 3D model of the signed card, put on the
 * goalkeeper object or the outfield object and dressed in the player club's jersey. The button
 * destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABallerSpeechBoard : MonoBehaviour
{
	[SerializeField]
	protected Text memo_;

	[SerializeField]
	protected GameObject baller3DObj_;

	[SerializeField]
	protected GameObject goalKeeper3DObj_;

	[SerializeField]
	protected Button button_;

	private bool isGoalKeeper_;

	private bool isCaptain_;

	private void Start()
	{
		button_.onClick.AddListener(buttonClick);
	}

	public void loadData(PRIVORASignSpeech signSpeech)
	{
		memo_.text = signSpeech.memo;
		PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(signSpeech.NPCId);
		PRIVORATeamData teamData = new PRIVORATeamData();
		teamData.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
		// The goalkeeper object is shown and the outfield one is hidden. Each object falls back to
		// a child found by name when it is not assigned.
		if (card.footballerPosition1 == PRIVORACardPostion.GK)
		{
			isGoalKeeper_ = true;
			if (goalKeeper3DObj_ == null)
			{
				goalKeeper3DObj_ = base.transform.Find("GoalKeeperInfo3D").gameObject;
			}
			goalKeeper3DObj_.gameObject.SetActive(value: true);
			if (baller3DObj_ != null)
			{
				baller3DObj_.gameObject.SetActive(value: false);
			}
			// isCaptain_ is passed as it stands; the code shown never sets it.
			DFCGM.current.changeModel(goalKeeper3DObj_, card.resId, teamData, signSpeech.number, isGoalKeeper_, isCaptain_);
		}
		else
		{
			if (goalKeeper3DObj_ != null)
			{
				goalKeeper3DObj_.gameObject.SetActive(value: false);
			}
			if (baller3DObj_ == null)
			{
				baller3DObj_ = base.transform.Find("BallerInfo3D").gameObject;
			}
			baller3DObj_.gameObject.SetActive(value: true);
			DFCGM.current.changeModel(baller3DObj_, card.resId, teamData, signSpeech.number, isGoalKeeper_, isCaptain_);
		}
	}

	private void buttonClick()
	{
		Object.DestroyImmediate(base.gameObject);
	}
}
