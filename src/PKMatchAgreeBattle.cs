/// <summary>
/// Sends appointmentId to the agreeAppointment route; no reply fields are declared.
/// </summary>
public class PKMatchAgreeBattle : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int appointmentId;

    public PKMatchAgreeBattle()
    {
        this.route = "game.pkmatchHandler.agreeAppointment";
    }
}
