// Stand-in for the Pomelo .NET client library's missing core: MsgEncoder, the protobuf encoder for the routes that the handshake gave protos for.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SimpleJson;

namespace Pomelo.Protobuf
{
    /// <summary>
    /// Encodes a JsonObject by the proto of its route (the format is described at ProtoWire). Fields are written in
    /// the proto's order; a missing optional field is left out; repeated numbers and bools are packed.
    /// </summary>
    public class MsgEncoder
    {
        private readonly JsonObject protos_;

        public MsgEncoder(JsonObject protos)
        {
            protos_ = protos ?? new JsonObject();
        }

        /// <summary>The encoded message, or null when the route has no proto (its body is then JSON).</summary>
        public byte[] encode(string route, JsonObject msg)
        {
            var proto = protos_[route] as JsonObject;
            if (proto == null)
            {
                return null;
            }
            var output = new MemoryStream();
            writeMessage(output, proto, msg ?? new JsonObject(), new List<JsonObject> { proto });
            return output.ToArray();
        }

        private static void writeMessage(MemoryStream output, JsonObject proto, JsonObject msg, List<JsonObject> scopes)
        {
            foreach (KeyValuePair<string, object> entry in proto)
            {
                var field = entry.Value as JsonObject;
                if (entry.Key == ProtoWire.MessagesKey || field == null)
                {
                    continue;
                }
                string option = (string)field["option"];
                string type = (string)field["type"];
                int tag = Convert.ToInt32(field["tag"], CultureInfo.InvariantCulture);
                object value = msg[entry.Key];
                if (value == null)
                {
                    if (option == "required")
                    {
                        throw new ArgumentException("Pomelo: the proto field " + entry.Key + " is required");
                    }
                    continue;
                }
                if (option != "repeated")
                {
                    writeKey(output, tag, ProtoWire.wireType(type));
                    writeValue(output, type, value, scopes);
                }
                else if (ProtoWire.isPacked(type))
                {
                    var run = new MemoryStream();
                    foreach (object item in (IList)value)
                    {
                        writeValue(run, type, item, scopes);
                    }
                    if (run.Length > 0)
                    {
                        writeKey(output, tag, ProtoWire.WireLengthDelimited);
                        writeBytes(output, run.ToArray());
                    }
                }
                else
                {
                    foreach (object item in (IList)value)
                    {
                        writeKey(output, tag, ProtoWire.wireType(type));
                        writeValue(output, type, item, scopes);
                    }
                }
            }
        }

        private static void writeKey(MemoryStream output, int tag, int wireType)
        {
            ProtoWire.writeVarint(output, ((ulong)tag << 3) | (uint)wireType);
        }

        private static void writeBytes(MemoryStream output, byte[] bytes)
        {
            ProtoWire.writeVarint(output, (ulong)bytes.Length);
            output.Write(bytes, 0, bytes.Length);
        }

        private static void writeValue(MemoryStream output, string type, object value, List<JsonObject> scopes)
        {
            switch (type)
            {
                case "uInt32":
                case "uInt64":
                    ProtoWire.writeVarint(output, Convert.ToUInt64(value, CultureInfo.InvariantCulture));
                    break;
                case "int32":
                case "int64":
                    ProtoWire.writeVarint(output, (ulong)Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    break;
                case "sInt32":
                case "sInt64":
                    long n = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    ProtoWire.writeVarint(output, (ulong)((n << 1) ^ (n >> 63)));
                    break;
                case "bool":
                    ProtoWire.writeVarint(output, Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? 1UL : 0UL);
                    break;
                case "float":
                    byte[] single = new byte[4];
                    BinaryPrimitives.WriteSingleLittleEndian(single, Convert.ToSingle(value, CultureInfo.InvariantCulture));
                    output.Write(single, 0, single.Length);
                    break;
                case "double":
                    byte[] dbl = new byte[8];
                    BinaryPrimitives.WriteDoubleLittleEndian(dbl, Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    output.Write(dbl, 0, dbl.Length);
                    break;
                case "string":
                    writeBytes(output, Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)));
                    break;
                default:
                    JsonObject proto = ProtoWire.findMessage(type, scopes);
                    var sub = new MemoryStream();
                    scopes.Add(proto);
                    writeMessage(sub, proto, (JsonObject)value, scopes);
                    scopes.RemoveAt(scopes.Count - 1);
                    writeBytes(output, sub.ToArray());
                    break;
            }
        }
    }
}
