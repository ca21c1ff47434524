using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using SimpleJson;

// A loopback Pomelo server for the network tests, on 127.0.0.1 and an ephemeral port: package framing
// [type:1][length:3][body], handshake (heartbeat only) and ack, heartbeats answered, requests answered by id,
// pushes; JSON bodies. The test's answer(route, message) decides each reply: message is the request body,
// opened from the connectors' {"tk","m": key digit + DES-CBC/Base64} envelope when it has one; the reply is the
// raw body (use Gate, Sealed, Error), null for no reply, or Drop to close the connection instead.
public sealed class PomeloTestServer : IDisposable
{
    public static readonly JsonObject Drop = new JsonObject();

    readonly TcpListener listener_;
    readonly Func<string, JsonObject, JsonObject> answer_;
    readonly List<Socket> clients_ = new List<Socket>();

    // Each request as the server read it: route, opened message, token ("tk" of the envelope, or null).
    public readonly ConcurrentQueue<(string route, JsonObject message, string token)> Requests = new ConcurrentQueue<(string, JsonObject, string)>();

    public PomeloTestServer(Func<string, JsonObject, JsonObject> answer)
    {
        answer_ = answer;
        listener_ = new TcpListener(IPAddress.Loopback, 0);
        listener_.Start();
        new Thread(accept) { IsBackground = true }.Start();
    }

    public string Host { get { return "127.0.0.1"; } }
    public int Port { get { return ((IPEndPoint)listener_.LocalEndpoint).Port; } }

    // The gate's queryEntry answer: the connector is this server too.
    public JsonObject Gate()
    {
        return Json("code", 200, "host", Host, "port", Port);
    }

    // A connector's answer: {"code":200,"msg": key digit + DES(body)}.
    public static JsonObject Sealed(JsonObject body)
    {
        return Json("code", 200, "msg", "5" + Des(true, body.ToString(), "DESKEY_5"));
    }

    public static JsonObject Error(int code)
    {
        return Json("code", code);
    }

    // Sends a push to every open connection, in the PRIVORA shape {"msg":{"code":200,"msg":sealed}}.
    public void Push(string route, JsonObject body)
    {
        byte[] r = Encoding.UTF8.GetBytes(route);
        var data = new MemoryStream();
        data.WriteByte(3 << 1);
        data.WriteByte((byte)r.Length);
        data.Write(r, 0, r.Length);
        byte[] b = Encoding.UTF8.GetBytes(Json("msg", Sealed(body)).ToString());
        data.Write(b, 0, b.Length);
        lock (clients_)
        {
            foreach (Socket s in clients_)
            {
                try { send(s, 4, data.ToArray()); } catch (Exception) { }   // closing
            }
        }
    }

    public static JsonObject Json(params object[] keysAndValues)
    {
        var o = new JsonObject();
        for (int i = 0; i < keysAndValues.Length; i += 2) o[(string)keysAndValues[i]] = keysAndValues[i + 1];
        return o;
    }

    public void Dispose()
    {
        listener_.Stop();
        lock (clients_)
        {
            foreach (Socket s in clients_) s.Close();
            clients_.Clear();
        }
    }

    void accept()
    {
        try
        {
            while (true)
            {
                Socket s = listener_.AcceptSocket();
                lock (clients_) clients_.Add(s);
                new Thread(() => serve(s)) { IsBackground = true }.Start();
            }
        }
        catch (Exception) { }   // stopped
    }

    void serve(Socket s)
    {
        try
        {
            while (true)
            {
                byte[] head = read(s, 4);
                byte[] body = read(s, (head[1] << 16) | (head[2] << 8) | head[3]);
                if (head[0] == 1) send(s, 1, Encoding.UTF8.GetBytes(Json("code", 200, "sys", Json("heartbeat", 1)).ToString()));
                else if (head[0] == 3) send(s, 3, new byte[0]);
                else if (head[0] == 4 && !request(s, body)) break;
            }
        }
        catch (Exception) { }   // closed
        lock (clients_) clients_.Remove(s);
        s.Close();
    }

    // A request [flag 0][id varint][route length][route][JSON]; false when the connection is to be dropped.
    bool request(Socket s, byte[] bytes)
    {
        int offset = 1;
        uint id = 0;
        for (int shift = 0; ; shift += 7)
        {
            byte b = bytes[offset++];
            id |= (uint)(b & 0x7F) << shift;
            if (b < 0x80) break;
        }
        string route = Encoding.UTF8.GetString(bytes, offset + 1, bytes[offset]);
        offset += 1 + bytes[offset];
        var message = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(bytes, offset, bytes.Length - offset));
        string token = message.ContainsKey("tk") ? Convert.ToString(message["tk"]) : null;
        if (message.ContainsKey("m"))
        {
            string m = (string)message["m"];
            message = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(Des(false, m.Substring(1), "DESKEY_" + m[0]));
        }
        Requests.Enqueue((route, message, token));
        JsonObject reply = answer_(route, message);
        if (reply == Drop) return false;
        if (reply == null) return true;
        var data = new MemoryStream();
        data.WriteByte(2 << 1);
        for (uint v = id; ; v >>= 7)
        {
            if (v < 0x80) { data.WriteByte((byte)v); break; }
            data.WriteByte((byte)(v | 0x80));
        }
        byte[] r = Encoding.UTF8.GetBytes(reply.ToString());
        data.Write(r, 0, r.Length);
        send(s, 4, data.ToArray());
        return true;
    }

    static void send(Socket s, int type, byte[] body)
    {
        var package = new byte[4 + body.Length];
        package[0] = (byte)type;
        package[1] = (byte)(body.Length >> 16);
        package[2] = (byte)(body.Length >> 8);
        package[3] = (byte)body.Length;
        body.CopyTo(package, 4);
        lock (s) s.Send(package);
    }

    static byte[] read(Socket s, int count)
    {
        var buffer = new byte[count];
        for (int got = 0; got < count; )
        {
            int n = s.Receive(buffer, got, count - got, SocketFlags.None);
            if (n <= 0) throw new EndOfStreamException();
            got += n;
        }
        return buffer;
    }

    // The connectors' envelope cipher: DES-CBC, key "DESKEY_" + digit, IV "00000000", Base64.
    static string Des(bool encrypt, string text, string key)
    {
        using (DES des = DES.Create())
        {
            byte[] k = Encoding.UTF8.GetBytes(key), iv = Encoding.UTF8.GetBytes("00000000");
            ICryptoTransform t = encrypt ? des.CreateEncryptor(k, iv) : des.CreateDecryptor(k, iv);
            byte[] input = encrypt ? Encoding.UTF8.GetBytes(text) : Convert.FromBase64String(text);
            byte[] output = t.TransformFinalBlock(input, 0, input.Length);
            return encrypt ? Convert.ToBase64String(output) : Encoding.UTF8.GetString(output);
        }
    }
}
