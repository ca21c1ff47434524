/*
 * Records one coach lease between a lending club and a borrowing club, including the coach itself.
 * It carries a societyLeaseId, the same field name the borrow and replace wrappers send. Its int
 * fields and lendTime start at -99 and default_time.
 */
using UnityEngine;
using System;

public class PRIVORASocietyLeaseInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int societyLeaseId = -99;
    [PRIVORAAsyncResponse]
    public int lendClubId = -99;
    [PRIVORAAsyncResponse]
    public int borrowClubId = -99;
    [PRIVORAAsyncResponse]
    public int leaseState = -99;
    [PRIVORAAsyncResponse]
    public string lendName;
    [PRIVORAAsyncResponse]
    public string borrowName;
    [PRIVORAAsyncResponse]
    public DateTime lendTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int leaseType = -99;
    [PRIVORAAsyncResponse]
    public PRIVORACoach coachInfo;
}
