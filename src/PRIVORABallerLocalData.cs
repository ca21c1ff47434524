/*
 * Static player table row: name, club and country with jersey numbers, a face id, and a star type
 * and top forward velocity limited in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class PRIVORABallerLocalData : PRIVORATableEnity
{
	[PRIVORATableCol]
	public string name;
	[PRIVORATableCol]
	public int clubId;
	[PRIVORATableCol]
	public int clubJerseyNumber;
	[PRIVORATableCol]
	public int countryId;
	[PRIVORATableCol]
	public int countryJerseyNumber;
	[PRIVORATableCol]
	[Range(1, 5)]
	public int starType;
	[PRIVORATableCol]
	public int commonFaceId;
	[PRIVORATableCol]
	[Range(0, 99)]
	public int maxForwardVelecity;
}
