// Stand-in for the Pomelo .NET client library's missing core: MsgDecoder, the protobuf decoder for the routes that the handshake gave protos for.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SimpleJson;

namespace Pomelo.Protobuf
{
    /// <summary>
    /// Decodes a message by the proto of its route (the format is described at ProtoWire) into the values the
    /// JSON reader gives: whole numbers long, float and double double, bool, string, messages JsonObject,
    /// repeated fields JsonArray. Fields with tags the proto lacks are skipped.
    /// </summary>
    public class MsgDecoder
    {
        private readonly JsonObject protos_;

        public MsgDecoder(JsonObject protos)
        {
            protos_ = protos ?? new JsonObject();
        }

        /// <summary>The decoded message, or null when the route has no proto (its body is then JSON).</summary>
        public JsonObject decode(string route, byte[] buffer)
        {
            var proto = protos_[route] as JsonObject;
            if (proto == null)
            {
                return null;
            }
            int offset = 0;
            return readMessage(buffer, ref offset, buffer.Length, proto, new List<JsonObject> { proto });
        }

        private static JsonObject readMessage(byte[] bytes, ref int offset, int end, JsonObject proto, List<JsonObject> scopes)
        {
            var fields = new Dictionary<int, string>();
            foreach (KeyValuePair<string, object> entry in proto)
            {
                var field = entry.Value as JsonObject;
                if (entry.Key != ProtoWire.MessagesKey && field != null)
                {
                    fields[Convert.ToInt32(field["tag"], CultureInfo.InvariantCulture)] = entry.Key;
                }
            }
            var msg = new JsonObject();
            while (offset < end)
            {
                ulong key = ProtoWire.readVarint(bytes, ref offset);
                int tag = (int)(key >> 3);
                int wireType = (int)(key & 0x07);
                string name;
                if (!fields.TryGetValue(tag, out name))
                {
                    skip(bytes, ref offset, end, wireType);
                    continue;
                }
                var field = (JsonObject)proto[name];
                string type = (string)field["type"];
                if ((string)field["option"] != "repeated")
                {
                    msg[name] = readValue(bytes, ref offset, end, type, scopes);
                    continue;
                }
                var items = msg[name] as JsonArray;
                if (items == null)
                {
                    items = new JsonArray();
                    msg[name] = items;
                }
                if (wireType == ProtoWire.WireLengthDelimited && ProtoWire.isPacked(type))
                {
                    int stop = lengthEnd(bytes, ref offset, end);
                    while (offset < stop)
                    {
                        items.Add(readValue(bytes, ref offset, stop, type, scopes));
                    }
                }
                else
                {
                    items.Add(readValue(bytes, ref offset, end, type, scopes));
                }
            }
            if (offset != end)
            {
                throw new FormatException("Pomelo: a proto message runs past its end");
            }
            return msg;
        }

        private static object readValue(byte[] bytes, ref int offset, int end, string type, List<JsonObject> scopes)
        {
            switch (type)
            {
                case "uInt32":
                case "uInt64":
                case "int64":
                    return (long)ProtoWire.readVarint(bytes, ref offset);
                case "int32":
                    return (long)(int)ProtoWire.readVarint(bytes, ref offset);
                case "sInt32":
                case "sInt64":
                    ulong n = ProtoWire.readVarint(bytes, ref offset);
                    return (long)(n >> 1) ^ -(long)(n & 1);
                case "bool":
                    return ProtoWire.readVarint(bytes, ref offset) != 0;
                case "float":
                    need(offset, 4, end);
                    offset += 4;
                    return (double)BinaryPrimitives.ReadSingleLittleEndian(new ReadOnlySpan<byte>(bytes, offset - 4, 4));
                case "double":
                    need(offset, 8, end);
                    offset += 8;
                    return BinaryPrimitives.ReadDoubleLittleEndian(new ReadOnlySpan<byte>(bytes, offset - 8, 8));
                case "string":
                    int stop = lengthEnd(bytes, ref offset, end);
                    string text = Encoding.UTF8.GetString(bytes, offset, stop - offset);
                    offset = stop;
                    return text;
                default:
                    JsonObject proto = ProtoWire.findMessage(type, scopes);
                    int messageEnd = lengthEnd(bytes, ref offset, end);
                    scopes.Add(proto);
                    JsonObject message = readMessage(bytes, ref offset, messageEnd, proto, scopes);
                    scopes.RemoveAt(scopes.Count - 1);
                    return message;
            }
        }

        /// <summary>Reads a length and returns where the bytes it counts end.</summary>
        private static int lengthEnd(byte[] bytes, ref int offset, int end)
        {
            ulong length = ProtoWire.readVarint(bytes, ref offset);
            if (length > (ulong)(end - offset))
            {
                throw new FormatException("Pomelo: a proto field runs past its message");
            }
            return offset + (int)length;
        }

        private static void need(int offset, int count, int end)
        {
            if (end - offset < count)
            {
                throw new FormatException("Pomelo: a proto field runs past its message");
            }
        }

        private static void skip(byte[] bytes, ref int offset, int end, int wireType)
        {
            switch (wireType)
            {
                case ProtoWire.WireVarint:
                    ProtoWire.readVarint(bytes, ref offset);
                    break;
                case ProtoWire.WireFixed64:
                    need(offset, 8, end);
                    offset += 8;
                    break;
                case ProtoWire.WireLengthDelimited:
                    offset = lengthEnd(bytes, ref offset, end);
                    break;
                case ProtoWire.WireFixed32:
                    need(offset, 4, end);
                    offset += 4;
                    break;
                default:
                    throw new FormatException("Pomelo: unknown proto wire type " + wireType);
            }
        }
    }
}
