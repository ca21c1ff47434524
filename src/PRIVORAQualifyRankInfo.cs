/*
 * Response entity holding two integer arrays, for qualify and one-on-one matches.
 */
using UnityEngine;
using LitJson;
public class PRIVORAQualifyRankInfo : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int[] qualifyMatch;

	[PRIVORAAsyncResponse]
	public int[] oneOnOneMatch;
}
