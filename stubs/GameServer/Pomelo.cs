// Stands in for the transport of the game's Pomelo servers (gate and connector), the server side of what the
// client's Pomelo library speaks, on 127.0.0.1: packages [type:1][length:3][body], the handshake (a heartbeat
// interval only, JSON bodies) and its ack, heartbeats answered, requests [flag][id varint][route length][route]
// [JSON] answered by id, and pushes. A request's body is opened from the connectors' envelope {"tk","m": key
// digit + DES-CBC/Base64} when it has one; the answer decides the raw reply body (Gate, Sealed, Error), null for
// no reply, or Drop to close the connection instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using SimpleJson;

namespace GameServer
{
    public sealed class Request
    {
        public string Route;
        public JsonObject Message;
        public string Token;            // "tk" of the envelope, or null
        public Connection Connection;
    }

    // One client connection; Token is the last envelope token it sent (who it is, once signed in).
    public sealed class Connection
    {
        readonly Socket socket_;
        public string Token;

        internal Connection(Socket socket) { socket_ = socket; }

        // A push in the PRIVORA shape {"msg":{"code":200,"msg":sealed}}.
        public void Push(string route, JsonObject body)
        {
            byte[] r = Encoding.UTF8.GetBytes(route);
            var data = new MemoryStream();
            data.WriteByte(3 << 1);
            data.WriteByte((byte)r.Length);
            data.Write(r, 0, r.Length);
            byte[] b = Encoding.UTF8.GetBytes(PomeloServer.Json("msg", PomeloServer.Sealed(body)).ToString());
            data.Write(b, 0, b.Length);
            try { Send(4, data.ToArray()); } catch (Exception) { }   // closing
        }

        internal void Send(int type, byte[] body)
        {
            var package = new byte[4 + body.Length];
            package[0] = (byte)type;
            package[1] = (byte)(body.Length >> 16);
            package[2] = (byte)(body.Length >> 8);
            package[3] = (byte)body.Length;
            body.CopyTo(package, 4);
            lock (socket_) socket_.Send(package);
        }

        internal byte[] Read(int count)
        {
            var buffer = new byte[count];
            for (int got = 0; got < count; )
            {
                int n = socket_.Receive(buffer, got, count - got, SocketFlags.None);
                if (n <= 0) throw new EndOfStreamException();
                got += n;
            }
            return buffer;
        }

        internal void Close() { socket_.Close(); }
    }

    public sealed class PomeloServer : IDisposable
    {
        public static readonly JsonObject Drop = new JsonObject();

        readonly TcpListener listener_;
        readonly Func<Request, JsonObject> answer_;
        readonly List<Connection> connections_ = new List<Connection>();

        public PomeloServer(int port, Func<Request, JsonObject> answer)
        {
            answer_ = answer;
            listener_ = new TcpListener(IPAddress.Loopback, port);
            listener_.Start();
            new Thread(accept) { IsBackground = true }.Start();
        }

        public string Host { get { return "127.0.0.1"; } }
        public int Port { get { return ((IPEndPoint)listener_.LocalEndpoint).Port; } }

        public Connection[] Connections { get { lock (connections_) return connections_.ToArray(); } }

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

        // Sends a push to every open connection.
        public void Push(string route, JsonObject body)
        {
            foreach (Connection c in Connections) c.Push(route, body);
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
            foreach (Connection c in Connections) c.Close();
            lock (connections_) connections_.Clear();
        }

        void accept()
        {
            try
            {
                while (true)
                {
                    var c = new Connection(listener_.AcceptSocket());
                    lock (connections_) connections_.Add(c);
                    new Thread(() => serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }   // stopped
        }

        void serve(Connection c)
        {
            try
            {
                while (true)
                {
                    byte[] head = c.Read(4);
                    byte[] body = c.Read((head[1] << 16) | (head[2] << 8) | head[3]);
                    if (head[0] == 1) c.Send(1, Encoding.UTF8.GetBytes(Json("code", 200, "sys", Json("heartbeat", 10)).ToString()));
                    else if (head[0] == 3) c.Send(3, new byte[0]);
                    else if (head[0] == 4 && !request(c, body)) break;
                }
            }
            catch (Exception) { }   // closed
            lock (connections_) connections_.Remove(c);
            c.Close();
        }

        // A request [flag 0][id varint][route length][route][JSON]; false when the connection is to be dropped.
        bool request(Connection c, byte[] bytes)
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
            if (!string.IsNullOrEmpty(token)) c.Token = token;
            JsonObject reply = answer_(new Request { Route = route, Message = message, Token = token, Connection = c });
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
            c.Send(4, data.ToArray());
            return true;
        }

        // The connectors' envelope cipher: DES-CBC, key "DESKEY_" + digit, IV "00000000", Base64.
        public static string Des(bool encrypt, string text, string key)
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
}
