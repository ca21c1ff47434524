using System;
using SimpleJson;

/// <summary>
/// One queued account-server request: the route and message go out, and action receives the result
/// once the server answers.
/// </summary>
public sealed class CMPomeloMessage
{
    public string route;
    public JsonObject message;
    public Action<JsonObject> action;
    public JsonObject result;

    public override string ToString()
    {
        return "CMPomeloMessage :: rount:" + route + " message:" + (message == null ? "null" : message.ToString())
            + " action:" + (action == null ? "null" : action.ToString())
            + " result:" + (result == null ? "null" : result.ToString()) + "]";
    }
}
