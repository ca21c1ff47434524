// Stand-in for the Pomelo .NET client library's missing core: the Pomelo protocol of one connection (handshake, heartbeat, messages, request/response, push, kick).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Pomelo.Protobuf;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// Speaks Pomelo over the transport of one client connection:
    /// handshake: the client sends {"sys":{"type","version"},"user":{...}} (package 1); the server answers with
    /// {"code":200,"sys":{"heartbeat":seconds,"dict":{route:code},"protos":{"client":{..},"server":{..}}},"user":{..}}
    /// (package 1; dict and protos are optional); the client acknowledges (package 2) and calls the handshake
    /// callback with "user". Any other code fails the handshake.
    /// heartbeat: when the server gave one, the client sends package 3 every heartbeat seconds, and ends the
    /// connection if nothing arrives for two heartbeats.
    /// messages (package 4): [flag:1 = type&lt;&lt;1 | route compressed][id: base-128 varint, request and response]
    /// [route, request, notify and push: 2-byte big-endian code from dict, or length:1 + UTF-8][body: protobuf when
    /// the handshake gave a proto for the route, else UTF-8 JSON].
    /// kick (package 5): the server ends the connection.
    ///
    /// Modes (CMDebugState): ASync (and Http) receive on a background thread, which runs the callbacks and checks
    /// the heartbeat on a timer. Sync receives, runs the callbacks and checks the heartbeat only inside startRec(),
    /// on the caller's thread; Cpp does the same over IPV6Manager's native socket inside startCPPRec().
    /// When the connection ends other than by close(), the handshake callback (if still waiting) and every waiting
    /// request get an ExceptionJsonObject, then the client's disconnected event is raised.
    /// </summary>
    public class Protocol
    {
        public const string ClientType = "unity-socket";
        public const string ClientVersion = "0.3.0";

        private const int HeartbeatCheckMs = 500;

        private readonly PomeloClient client_;
        private readonly CMDebugState mode_;
        private readonly Transporter transporter_;
        private readonly object lock_ = new object();
        private ProtocolState state_ = ProtocolState.start;
        private Action<JsonObject> handshakeCallback_;
        private uint nextId_ = 1;
        private readonly Dictionary<uint, string> requestRoutes_ = new Dictionary<uint, string>();
        private readonly Dictionary<string, ushort> routeCodes_ = new Dictionary<string, ushort>();
        private readonly Dictionary<ushort, string> codeRoutes_ = new Dictionary<ushort, string>();
        private Func<string, JsonObject, byte[]> encodeProto_;
        private Func<string, byte[], JsonObject> decodeProto_;
        private long heartbeatMs_;
        private long nextHeartbeat_;
        private long lastReceived_;
        private bool heartbeatStopped_;
        private Timer heartbeatTimer_;

        /// <summary>socket is null in Cpp mode, where IPV6Manager holds the connection.</summary>
        public Protocol(PomeloClient client, Socket socket, CMDebugState state)
        {
            client_ = client;
            mode_ = state;
            transporter_ = new Transporter(socket, onPackage, shutdown);
        }

        /// <summary>Sends the handshake; handshakeCallback gets the server's "user" object, or an ExceptionJsonObject.</summary>
        public void start(JsonObject user, Action<JsonObject> handshakeCallback)
        {
            lock (lock_)
            {
                if (state_ != ProtocolState.start)
                {
                    return;
                }
                state_ = ProtocolState.handshaking;
                handshakeCallback_ = handshakeCallback;
                lastReceived_ = now();
            }
            if (client_.isDisconnected)
            {
                close();
                return;
            }
            var sys = new JsonObject();
            sys["type"] = ClientType;
            sys["version"] = ClientVersion;
            var handshake = new JsonObject();
            handshake["sys"] = sys;
            handshake["user"] = user ?? new JsonObject();
            try
            {
                transporter_.send(PackageType.PKG_HANDSHAKE, Encoding.UTF8.GetBytes(handshake.ToString()));
            }
            catch (Exception e)
            {
                shutdown(e);
                return;
            }
            if (mode_ != CMDebugState.Sync && mode_ != CMDebugState.Cpp)
            {
                transporter_.startThread();
            }
        }

        /// <summary>Sync mode: receives what has arrived and runs its callbacks, and keeps the heartbeat.</summary>
        public void startRec()
        {
            if (mode_ == CMDebugState.Sync)
            {
                transporter_.poll();
                heartbeat();
            }
        }

        /// <summary>Cpp mode: the same over IPV6Manager's native socket.</summary>
        public void startCPPRec()
        {
            if (mode_ == CMDebugState.Cpp)
            {
                transporter_.pollNative();
                heartbeat();
            }
        }

        /// <summary>Stops sending heartbeats and checking their timeout, so that the server ends the connection (a test).</summary>
        public void stopHeartBeatTest()
        {
            lock (lock_)
            {
                heartbeatStopped_ = true;
                stopHeartbeatTimer();
            }
        }

        internal void request(string route, JsonObject msg, Action<JsonObject> callback)
        {
            uint id;
            lock (lock_)
            {
                if (state_ != ProtocolState.working)
                {
                    id = 0;
                }
                else
                {
                    id = nextId_++;
                    if (nextId_ == 0)
                    {
                        nextId_ = 1;
                    }
                    requestRoutes_[id] = route;
                    if (callback != null)
                    {
                        client_.events.addCallback(id, callback);
                    }
                }
            }
            if (id == 0)
            {
                deliver(callback, failure(new InvalidOperationException("Pomelo: the connection is not open")));
                return;
            }
            sendMessage(MessageType.MSG_REQUEST, id, route, msg);
        }

        /// <summary>Ends the connection at the client's wish: nothing is called back.</summary>
        internal void close()
        {
            lock (lock_)
            {
                state_ = ProtocolState.closed;
                stopHeartbeatTimer();
            }
            transporter_.close();
        }

        /// <summary>The failure handed to callbacks; each client namespace has its own ExceptionJsonObject.</summary>
        protected virtual JsonObject failure(Exception e)
        {
            return new ExceptionJsonObject { Exception = e };
        }

        /// <summary>Called when the handshake gives protos: client protos encode what is sent, server protos decode what arrives.</summary>
        protected virtual void useProtos(JsonObject encodeProtos, JsonObject decodeProtos)
        {
            var protobuf = new Pomelo.Protobuf.Protobuf(encodeProtos, decodeProtos);
            useProtobuf(protobuf.encode, protobuf.decode);
        }

        /// <summary>encode and decode return null for a route that has no proto; its body is JSON.</summary>
        protected void useProtobuf(Func<string, JsonObject, byte[]> encode, Func<string, byte[], JsonObject> decode)
        {
            encodeProto_ = encode;
            decodeProto_ = decode;
        }

        private void sendMessage(MessageType type, uint id, string route, JsonObject msg)
        {
            try
            {
                transporter_.send(PackageType.PKG_DATA, encodeMessage(type, id, route, msg));
            }
            catch (Exception e)
            {
                shutdown(e);
            }
        }

        private void onPackage(PackageType type, byte[] body)
        {
            lock (lock_)
            {
                lastReceived_ = now();
            }
            switch (type)
            {
                case PackageType.PKG_HANDSHAKE:
                    onHandshake(body);
                    break;
                case PackageType.PKG_HEARTBEAT:
                    break;
                case PackageType.PKG_DATA:
                    onData(body);
                    break;
                case PackageType.PKG_KICK:
                    shutdown(new IOException("Pomelo: kicked by the server " + Encoding.UTF8.GetString(body)));
                    break;
                default:
                    UnityEngine.Debug.LogError("Pomelo: unknown package type " + (int)type);
                    break;
            }
        }

        private void onHandshake(byte[] body)
        {
            JsonObject reply;
            try
            {
                reply = parseJson(body);
            }
            catch (Exception e)
            {
                shutdown(e);
                return;
            }
            int code = reply["code"] == null ? 0 : Convert.ToInt32(reply["code"]);
            if (code != 200)
            {
                shutdown(new IOException("Pomelo: the server refused the handshake, code " + code));
                return;
            }
            var sys = reply["sys"] as JsonObject ?? new JsonObject();
            Action<JsonObject> callback;
            lock (lock_)
            {
                if (state_ != ProtocolState.handshaking)
                {
                    return;
                }
                heartbeatMs_ = sys["heartbeat"] == null ? 0 : (long)(Convert.ToDouble(sys["heartbeat"]) * 1000);
                object value;
                var dict = sys.TryGetValue("dict", out value) ? value as JsonObject : null;
                if (dict != null)
                {
                    foreach (KeyValuePair<string, object> entry in dict)
                    {
                        ushort routeCode = Convert.ToUInt16(entry.Value);
                        routeCodes_[entry.Key] = routeCode;
                        codeRoutes_[routeCode] = entry.Key;
                    }
                }
                var protos = sys.TryGetValue("protos", out value) ? value as JsonObject : null;
                if (protos != null)
                {
                    useProtos(protos["client"] as JsonObject ?? new JsonObject(), protos["server"] as JsonObject ?? new JsonObject());
                }
                state_ = ProtocolState.working;
                callback = handshakeCallback_;
                handshakeCallback_ = null;
                startHeartbeat();
            }
            try
            {
                transporter_.send(PackageType.PKG_HANDSHAKE_ACK, null);
            }
            catch (Exception e)
            {
                shutdown(e);
                return;
            }
            object user;
            deliver(callback, (reply.TryGetValue("user", out user) ? user as JsonObject : null) ?? new JsonObject());
        }

        private void onData(byte[] bytes)
        {
            Message message;
            byte[] body;
            try
            {
                message = decodeMessage(bytes, out body);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Pomelo: a message could not be read: " + e);
                return;
            }
            Exception error = null;
            try
            {
                message.data = decodeBody(message.route, body);
            }
            catch (Exception e)
            {
                error = e;
            }
            if (message.type == MessageType.MSG_RESPONSE)
            {
                deliver(client_.events.takeCallback(message.id), error == null ? message.data : failure(error));
            }
            else if (message.type == MessageType.MSG_PUSH)
            {
                if (error != null)
                {
                    UnityEngine.Debug.LogError("Pomelo: the push " + message.route + " could not be read: " + error);
                    return;
                }
                foreach (Action<JsonObject> handler in client_.events.getOnEvents(message.route))
                {
                    deliver(handler, message.data);
                }
            }
        }

        /// <summary>The connection ended other than by close(): everything waiting is told, then the client.</summary>
        private void shutdown(Exception reason)
        {
            Action<JsonObject> handshakeCallback;
            bool wasWorking;
            lock (lock_)
            {
                if (state_ == ProtocolState.closed)
                {
                    return;
                }
                wasWorking = state_ == ProtocolState.working;
                state_ = ProtocolState.closed;
                handshakeCallback = handshakeCallback_;
                handshakeCallback_ = null;
                stopHeartbeatTimer();
            }
            transporter_.close();
            if (client_.isDisconnected)
            {
                return;
            }
            deliver(handshakeCallback, failure(reason));
            foreach (Action<JsonObject> callback in client_.events.takeAllCallbacks())
            {
                deliver(callback, failure(reason));
            }
            if (wasWorking)
            {
                client_.onConnectionLost(reason);
            }
        }

        /// <summary>Runs a callback; an exception in it is logged and does not stop the connection.</summary>
        private static void deliver(Action<JsonObject> callback, JsonObject data)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback(data);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Pomelo: a callback failed: " + e);
            }
        }

        private void startHeartbeat()
        {
            if (heartbeatMs_ <= 0 || heartbeatStopped_)
            {
                return;
            }
            nextHeartbeat_ = now() + heartbeatMs_;
            if (mode_ != CMDebugState.Sync && mode_ != CMDebugState.Cpp)
            {
                long period = Math.Min(heartbeatMs_, HeartbeatCheckMs);
                heartbeatTimer_ = new Timer(state => heartbeat(), null, period, period);
            }
        }

        private void stopHeartbeatTimer()
        {
            if (heartbeatTimer_ != null)
            {
                heartbeatTimer_.Dispose();
                heartbeatTimer_ = null;
            }
        }

        /// <summary>Sends a heartbeat when one is due; ends the connection after two heartbeats of silence.</summary>
        private void heartbeat()
        {
            bool send = false;
            bool timedOut = false;
            lock (lock_)
            {
                if (state_ != ProtocolState.working || heartbeatMs_ <= 0 || heartbeatStopped_)
                {
                    return;
                }
                long time = now();
                if (time - lastReceived_ > 2 * heartbeatMs_)
                {
                    timedOut = true;
                }
                else if (time >= nextHeartbeat_)
                {
                    send = true;
                    nextHeartbeat_ = time + heartbeatMs_;
                }
            }
            if (timedOut)
            {
                shutdown(new TimeoutException("Pomelo: no heartbeat from the server"));
                return;
            }
            if (send)
            {
                try
                {
                    transporter_.send(PackageType.PKG_HEARTBEAT, null);
                }
                catch (Exception e)
                {
                    shutdown(e);
                }
            }
        }

        private byte[] encodeMessage(MessageType type, uint id, string route, JsonObject msg)
        {
            var output = new MemoryStream();
            ushort routeCode;
            bool compressed;
            lock (lock_)
            {
                compressed = routeCodes_.TryGetValue(route, out routeCode);
            }
            output.WriteByte((byte)(((int)type << 1) | (compressed ? 1 : 0)));
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                ProtoWire.writeVarint(output, id);
            }
            if (type != MessageType.MSG_RESPONSE)
            {
                if (compressed)
                {
                    output.WriteByte((byte)(routeCode >> 8));
                    output.WriteByte((byte)routeCode);
                }
                else
                {
                    byte[] routeBytes = Encoding.UTF8.GetBytes(route);
                    if (routeBytes.Length > 255)
                    {
                        throw new ArgumentException("Pomelo: a route is limited to 255 bytes: " + route);
                    }
                    output.WriteByte((byte)routeBytes.Length);
                    output.Write(routeBytes, 0, routeBytes.Length);
                }
            }
            byte[] body = null;
            if (encodeProto_ != null)
            {
                body = encodeProto_(route, msg ?? new JsonObject());
            }
            if (body == null)
            {
                body = Encoding.UTF8.GetBytes((msg ?? new JsonObject()).ToString());
            }
            output.Write(body, 0, body.Length);
            return output.ToArray();
        }

        /// <summary>Reads the head of a message; body is the rest. A response takes its route from its request.</summary>
        private Message decodeMessage(byte[] bytes, out byte[] body)
        {
            int offset = 0;
            byte flag = bytes[offset++];
            var type = (MessageType)((flag >> 1) & 0x07);
            bool compressed = (flag & 0x01) == 1;
            uint id = 0;
            string route = null;
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                id = (uint)ProtoWire.readVarint(bytes, ref offset);
            }
            if (type == MessageType.MSG_RESPONSE)
            {
                lock (lock_)
                {
                    requestRoutes_.TryGetValue(id, out route);
                    requestRoutes_.Remove(id);
                }
            }
            else if (compressed)
            {
                ushort routeCode = (ushort)((bytes[offset] << 8) | bytes[offset + 1]);
                offset += 2;
                lock (lock_)
                {
                    if (!codeRoutes_.TryGetValue(routeCode, out route))
                    {
                        throw new FormatException("Pomelo: unknown route code " + routeCode);
                    }
                }
            }
            else
            {
                int length = bytes[offset++];
                route = Encoding.UTF8.GetString(bytes, offset, length);
                offset += length;
            }
            body = new byte[bytes.Length - offset];
            Buffer.BlockCopy(bytes, offset, body, 0, body.Length);
            return new Message(type, id, route, null);
        }

        private JsonObject decodeBody(string route, byte[] body)
        {
            JsonObject data = null;
            if (decodeProto_ != null && route != null)
            {
                data = decodeProto_(route, body);
            }
            return data ?? parseJson(body);
        }

        private static JsonObject parseJson(byte[] body)
        {
            if (body.Length == 0)
            {
                return new JsonObject();
            }
            var data = SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(body)) as JsonObject;
            if (data == null)
            {
                throw new FormatException("Pomelo: a body is not a JSON object");
            }
            return data;
        }

        private static long now()
        {
            return Environment.TickCount64;
        }
    }
}
