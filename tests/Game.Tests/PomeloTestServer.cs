using System;
using System.Collections.Concurrent;
using GameServer;
using SimpleJson;

// A loopback Pomelo server for the network tests: the game-server stand-in's transport (GameServer.PomeloServer:
// framing, handshake, heartbeats, the connectors' sealed envelope, pushes) on an ephemeral port, answering as the
// test decides. The test's answer(route, message) gets the request body opened from its envelope and returns the
// raw reply (Gate, Sealed, Error), null for no reply, or Drop to close the connection instead.
public sealed class PomeloTestServer : IDisposable
{
    public static readonly JsonObject Drop = PomeloServer.Drop;

    readonly PomeloServer server_;

    // Each request as the server read it: route, opened message, token ("tk" of the envelope, or null).
    public readonly ConcurrentQueue<(string route, JsonObject message, string token)> Requests = new ConcurrentQueue<(string, JsonObject, string)>();

    public PomeloTestServer(Func<string, JsonObject, JsonObject> answer)
    {
        server_ = new PomeloServer(0, r =>
        {
            Requests.Enqueue((r.Route, r.Message, r.Token));
            return answer(r.Route, r.Message);
        });
    }

    public string Host { get { return server_.Host; } }
    public int Port { get { return server_.Port; } }

    // The gate's queryEntry answer: the connector is this server too.
    public JsonObject Gate() { return server_.Gate(); }

    public static JsonObject Sealed(JsonObject body) { return PomeloServer.Sealed(body); }

    public static JsonObject Error(int code) { return PomeloServer.Error(code); }

    // Sends a push to every open connection, in the PRIVORA shape {"msg":{"code":200,"msg":sealed}}.
    public void Push(string route, JsonObject body) { server_.Push(route, body); }

    public static JsonObject Json(params object[] keysAndValues) { return PomeloServer.Json(keysAndValues); }

    public void Dispose() { server_.Dispose(); }
}
