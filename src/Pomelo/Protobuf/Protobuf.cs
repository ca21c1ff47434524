/*
 * Pairs an encoder and a decoder, each built from its own proto definitions object; encode turns a
 * route's JSON message into bytes and decode does the reverse, both by forwarding.
 */
using SimpleJson;
using UnityEngine;


namespace Pomelo.Protobuf
{
    public class Protobuf
    {
        MsgDecoder decoder;
        MsgEncoder encoder;

        public Protobuf(JsonObject encodeProtos, JsonObject decodeProtos)
        {
            encoder = new MsgEncoder(encodeProtos);
            decoder = new MsgDecoder(decodeProtos);
        }

        public byte[] encode(string route, JsonObject msg)
        {
            return encoder.encode(route, msg);
        }

        public JsonObject decode(string route, byte[] buffer)
        {
            return decoder.decode(route, buffer);
        }
    }
}
