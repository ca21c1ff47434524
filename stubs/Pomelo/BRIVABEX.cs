// Stand-in for the Pomelo .NET client library's missing core in the BRIVABEX.Pomelo copy: the protobuf codec of Pomelo.Protobuf under this namespace.
using SimpleJson;

namespace BRIVABEX.Pomelo.Protobuf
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
