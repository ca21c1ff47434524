/*
 * Fetches the festival login-award window as start and end strings, plus an integer state.
 */
using System;

public class LoginAwardInfo : SyncToMemoryObject
{
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncResponse]
    public int state;

    public LoginAwardInfo()
    {
        this.route = "game.festivalHandler.loginAwardInfo";
    }
}
