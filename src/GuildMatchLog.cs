/*
 * Holds one guild match log entry: both clubs as GuildMatchLogClub, the two scores, the cup
 * change, the round, the log id, the home/guest flag and the record time. No route or sync is
 * attached.
 */
using UnityEngine;
using System;

public class GuildMatchLog : CCAsyncNetEntity {
    [CCAsyncResponse]
    public GuildMatchLogClub myClub;

    [CCAsyncResponse]
    public GuildMatchLogClub oppositeClub;

    [CCAsyncResponse]
    public int myScore;

    [CCAsyncResponse]
    public int oppositeScore;

    [CCAsyncResponse]
    public int cupVary;

    [CCAsyncResponse]
    public int leagueMatchRound;

    [CCAsyncResponse]
    public int logId = -99;

    [CCAsyncResponse]
    public int homeOrGuest = -99;

    /// <summary>
    /// recordTime starts at CCObj.default_time rather than DateTime's default, the same marker the
    /// wrappers compare against.
    /// </summary>
    [CCAsyncResponse]
    public DateTime recordTime = CCObj.default_time;
}

public class GuildMatchLogClub : CCAsyncNetEntity {
    [CCAsyncResponse]
    public int Id = -99;

    [CCAsyncResponse]
    public int BadgeId = -99;

    [CCAsyncResponse]
    public int BorderId = -99;

    [CCAsyncResponse]
    public string Name = string.Empty;

    [CCAsyncResponse]
    public int strength = -99;

    [CCAsyncResponse]
    public int level = -99;
}
