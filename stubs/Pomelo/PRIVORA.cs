// Stand-in for the Pomelo .NET client library's missing core in the PRIVORA.Pomelo copy: thin types over the shared core of Pomelo.DotNetClient and Pomelo.Protobuf.
using System;
using System.Net.Sockets;
using SimpleJson;

namespace PRIVORA.Pomelo.DotNetClient
{
    /// <summary>The shared PomeloClient; debugState holds this namespace's CMDebugState.</summary>
    public abstract class PomeloClient : global::Pomelo.DotNetClient.PomeloClient
    {
        protected new CMDebugState debugState;
    }

    /// <summary>The shared Protocol, failing with this namespace's ExceptionJsonObject and decoding with its Protobuf.</summary>
    public class Protocol : global::Pomelo.DotNetClient.Protocol
    {
        public Protocol(PomeloClient client, Socket socket, CMDebugState state)
            : base(client, socket, (global::Pomelo.DotNetClient.CMDebugState)state)
        {
        }

        protected override JsonObject failure(Exception e)
        {
            return new ExceptionJsonObject { Exception = e };
        }

        protected override void useProtos(JsonObject encodeProtos, JsonObject decodeProtos)
        {
            var protobuf = new global::PRIVORA.Pomelo.Protobuf.Protobuf(encodeProtos, decodeProtos);
            useProtobuf(protobuf.encode, protobuf.decode);
        }
    }

    public class EventManager : global::Pomelo.DotNetClient.EventManager
    {
    }
}

namespace PRIVORA.Pomelo.Protobuf
{
    public class MsgEncoder : global::Pomelo.Protobuf.MsgEncoder
    {
        public MsgEncoder(JsonObject protos)
            : base(protos)
        {
        }
    }

    public class MsgDecoder : global::Pomelo.Protobuf.MsgDecoder
    {
        public MsgDecoder(JsonObject protos)
            : base(protos)
        {
        }
    }
}
