/// <summary>
/// Cancels appointmentId through the pkmatchHandler route and also sends an integer type.
/// </summary>
public class cancelAppointment : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int appointmentId;
    [CCAsyncRequest]
    public int type;

    public cancelAppointment()
    {
        this.route = "game.pkmatchHandler.cancelAppointment";
    }
}
