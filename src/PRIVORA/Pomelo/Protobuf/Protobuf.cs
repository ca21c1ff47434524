namespace PRIVORA.Pomelo.Protobuf
{
    /// <summary>
    /// Holds one encoder and one decoder, each built from its own schema set, so outgoing and
    /// incoming messages can use different schemas for the same route.
    /// </summary>
    public class Protobuf
    {
        /// <summary>
        /// Encode/Decode utilities for protocol buffer.
        /// </summary>
        private MsgDecoder decoder;
        private MsgEncoder encoder;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="encodeProtos">Protos for encode.</param>
        /// <param name="decodeProtos">Protos for decode.</param>
        public Protobuf(SimpleJson.JsonObject encodeProtos, SimpleJson.JsonObject decodeProtos)
        {
            // The encoder gets only the encode schemas and the decoder only the decode schemas;
            // swapping the two arguments would pack messages with the wrong layouts.
            encoder = new MsgEncoder(encodeProtos);
            decoder = new MsgDecoder(decodeProtos);
        }

        /// <summary>
        /// Encode with protobuf
        /// </summary>
        /// <param name="route">
        /// The route that determines the response of server.
        /// </param>
        /// <param name="msg">
        /// The parameters for encode.
        /// </param>
        /// <returns>
        /// If encode success, return the encoded result.
        /// Otherwise, return null.
        /// </returns>
        public byte[] encode(string route, SimpleJson.JsonObject msg)
        {
            return encoder.encode(route, msg);
        }

        /// <summary>
        /// Decode with protobuf.
        /// </summary>
        /// <param name="route">
        /// The route that determines the response of server.
        /// </param>
        /// <param name="buffer">
        /// The buffer to decode.
        /// </param>
        /// <returns>
        /// If decode success, return the decoded result.
        /// Otherwise, return null.
        /// </returns>
        public SimpleJson.JsonObject decode(string route, byte[] buffer)
        {
            return decoder.decode(route, buffer);
        }
    }
}
