/// <summary>
/// Response entities for activity display. AsyncActivityShowTabs holds a tab's start and end time
/// strings, resource id, name and memo. AsyncActivityShow holds an activity's id and progress, and
/// loads the matching tab entity on demand.
/// </summary>
public class AsyncActivityShowTabs:CCAsyncNetEntity{
    public AsyncActivityShowTabs():base(){}
    [CCAsyncResponse]
    public string startTime;
    [CCAsyncResponse]
    public string endTime;
    [CCAsyncResponse]
    public int resId;
    [CCAsyncResponse]
    public string name;
    [CCAsyncResponse]
    public string memo;
}

public class AsyncActivityShow:CCAsyncNetEntity{
    public AsyncActivityShow():base(){}
    [CCAsyncResponse]
    public int activityId;


    private AsyncActivityShowTabs asyncActivityShowTabs_;

    [CCIgnore]
    public AsyncActivityShowTabs activityShowTabs
    {
        // The tab is built once on first read, keyed by activityId, and cached from then on.
        // Reading it before activityId is set creates and keeps the tab for whatever id is stored
        // at that moment.
        get {
            if(asyncActivityShowTabs_==null)
            {
                asyncActivityShowTabs_=CCEntityFactory.create<AsyncActivityShowTabs>(activityId);
            }
            return asyncActivityShowTabs_;
        }
    }

    [CCAsyncResponse]
    public int progress;
    [CCAsyncResponse]
    public int totalProgress;

}
