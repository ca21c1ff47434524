/// <summary>
/// Sends new deposit and letBalls values for an existing appointmentId; no reply fields are
/// declared.
/// </summary>
public class changeAppointment : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int appointmentId;
    [CCAsyncRequest]
    public int deposit;
    [CCAsyncRequest]
    public int letBalls;

    public changeAppointment()
    {
        this.route = "game.pkmatchHandler.changeAppointment";
    }
}
