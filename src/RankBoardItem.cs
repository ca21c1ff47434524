/*
 * Serialized references to the arena badge, rank, club name, cup, goal and win, loss and draw text
 * of one ranking row, plus a field for the ArenaClub it is meant to show.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class RankBoardItem : CCMaskBehaviour
{
	[SerializeField]
	protected Image arenaBagdeImage_;

	[SerializeField]
	protected Image rankNumberImage_;

	[SerializeField]
	protected Text rankNumberText_;

	[SerializeField]
	protected Text clubNameText_;

	[SerializeField]
	protected Text cupNumberText_;

	[SerializeField]
	protected Text winGoalText_;

	[SerializeField]
	protected Text loseGoalText_;

	[SerializeField]
	protected Text winTimesText_;

	[SerializeField]
	protected Text loseTimesText_;

	[SerializeField]
	protected Text drawTimesText_;
	
	protected ArenaClub arenaClub_;
	
	public void loadData(ArenaClub arenaClub)
	{
	}
}
