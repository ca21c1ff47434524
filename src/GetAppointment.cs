/// <summary>
/// Fetches one appointment by appointmentId from the pkmatchHandler route; the reply fills a nested
/// Appointment entity whose response fields, including name, are all integers.
/// </summary>
public class GetAppointment : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int appointmentId;
    [CCAsyncResponse]
    public Appointment appointment;

    public GetAppointment()
    {
        this.route = "game.pkmatchHandler.getAppointment";
    }
}

public class Appointment : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int deposit;
    [CCAsyncResponse]
    public int letBalls;
    [CCAsyncResponse]
    public int name;
    [CCAsyncResponse]
    public int clubId;
    [CCAsyncResponse]
    public int toClubId;
}
