/*
 * Pairs a MatchSocietyClub with jersey and coach ids; StartSocietyMatchWrapper stores one on the
 * player club.
 */
using UnityEngine;

public class OpponentSocietyClub : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public MatchSocietyClub matchSocietyClub;  //球队对比球队Null
	[CCAsyncResponse]
	public int jerseyId = -99 ;//球衣id
	[CCAsyncResponse]
	public int coachId = -99 ;//总教练id


	public OpponentSocietyClub() { }
}
