/// <summary>
/// Carries an honor-room record taken from an async response, and lazily resolves the
/// SocietyHonorRoom table row that its typeId refers to.
/// </summary>
public class AsyncSocietyHonorRoom : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int typeId;
    [CCAsyncResponse]
    public int number;
    [CCAsyncResponse]
    public int receive;
    [CCAsyncResponse]
    public System.DateTime time;


    private SocietyHonorRoom honorRoom_;
    [CCIgnore]
    public SocietyHonorRoom honorRoomTabs
    {
        get
        {
            // Resolved only on first access and then cached, so a later change to typeId does not
            // change the returned object.
            if (honorRoom_ == null)
            {
                honorRoom_ = CCEntityFactory.create<SocietyHonorRoom>(typeId);
            }
            return honorRoom_;
        }
    }
}
