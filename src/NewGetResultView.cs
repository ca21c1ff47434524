using LitJson;

/// <summary>
/// The result of a match as the match service reports it: the action done, the views the client
/// shows in turn, the updated data before and after, and the error number and text (errno "0" is
/// success).
/// </summary>
public class NewGetResultView
{
    public string action;
    public string[] views = new string[2];
    public JsonData update_start;
    public JsonData update_end;
    public JsonData update_objects;
    public string errno;
    public string error;
    public string timespent;
}
