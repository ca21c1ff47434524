/// <summary>
/// Sends an appointment request to toClubId that carries deposit and letBalls; no reply fields are
/// declared.
/// </summary>
public class sendAppointment : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int toClubId;
    [CCAsyncRequest]
    public int deposit;
    [CCAsyncRequest]
    public int letBalls;

    public sendAppointment()
    {
        this.route = "game.pkmatchHandler.sendAppointment";
    }
}
