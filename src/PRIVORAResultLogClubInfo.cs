/*
 * Response entity for one club's entry in a rank log result; its integer fields start at -99, so
 * an unfilled value stays apart from zero.
 */
using UnityEngine;
using LitJson;
public class PRIVORAResultLogClubInfo : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public string name;

	[PRIVORAAsyncResponse]
	public int[] lineupCards;

	[PRIVORAAsyncResponse]
	public int clubId = -99;

	[PRIVORAAsyncResponse]
	public int mirrorClubId = -99;

	[PRIVORAAsyncResponse]
	public int badgeId = -99;

	[PRIVORAAsyncResponse]
	public int borderId = -99;

	[PRIVORAAsyncResponse]
	public int rank = -99;

	[PRIVORAAsyncResponse]
	public int score = -99;


}
