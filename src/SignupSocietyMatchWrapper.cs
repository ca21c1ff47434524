/*
 * Signs up the listed clubs for an area's society match and stores the returned reputation on the
 * player's society.
 */
using UnityEngine;

public class SignupSocietyMatchWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int teamId;  //赛区Id
	[CCAsyncRequest]
	public int[] ClubIds;  //红方球队Id

	[CCAsyncResponse]
	public int reputationPoints = -99 ;//公会声望


    public SignupSocietyMatchWrapper()
    {
        route = "game.societyHandler.signupSocietyMatch";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		if(reputationPoints!= -99) {
			// society is dereferenced without a null check, so it must exist whenever a value
			// other than -99 arrives.
			GM.current.playerClub.society.reputationPoints = reputationPoints;
		}
	}
}
