/*
 * Bundles one request to the server: the route and JSON body to send, the callback to run with the
 * reply, and the reply itself; ToString prints each part, writing "null" for unset ones.
 */
using System;
using SimpleJson;
using Pomelo.DotNetClient;
using DG.Tweening;

public sealed class PRIVORAPomeloMessage
{
    public string route;                        //请求路由
    public JsonObject message;                  //请求消息内容
    public Action<JsonObject> action;           //服务器返回后响应的回调
    public JsonObject result;                   //服务器返回后内容

    public override string ToString()
    {
        return "PRIVORAPomeloMessage :: rount:" + route + " message:" + (message == null ? "null" : message.ToString())
            + " action:" + (action == null ? "null" : action.ToString()) + " result:" + (result == null ? "null" : result.ToString()) + "]";
    }
}
