/*
 * Wraps a single qualify rank info response, with no route or sync step.
 */
using UnityEngine;
using LitJson;
public class PRIVORAQualifyMatchRankWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public PRIVORAQualifyRankInfo qualifyRankInfo;
	
}
