// Stand-in for the Pomelo .NET client library's missing core: the wire pieces shared by the message layer and the protobuf codec (base-128 varints, field types).
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJson;

namespace Pomelo.Protobuf
{
    /// <summary>
    /// A varint is little-endian base 128: 7 bits a byte, the high bit set on every byte but the last
    /// (300 is AC 02). A proto message (from the handshake's "protos") is a JsonObject: each field name maps to
    /// {"option":"required"|"optional"|"repeated","type":T,"tag":n}, and "__messages" maps the names of nested
    /// message types to their own such objects. T is uInt32, int32, sInt32, uInt64, int64, sInt64, bool, float,
    /// double, string or the name of a message type, found in "__messages" of the message or of an enclosing one.
    /// </summary>
    internal static class ProtoWire
    {
        public const int WireVarint = 0;
        public const int WireFixed64 = 1;
        public const int WireLengthDelimited = 2;
        public const int WireFixed32 = 5;

        public const string MessagesKey = "__messages";

        public static void writeVarint(Stream output, ulong value)
        {
            do
            {
                byte b = (byte)(value & 0x7F);
                value >>= 7;
                if (value != 0)
                {
                    b |= 0x80;
                }
                output.WriteByte(b);
            }
            while (value != 0);
        }

        public static ulong readVarint(byte[] bytes, ref int offset)
        {
            ulong value = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                if (offset >= bytes.Length)
                {
                    throw new FormatException("Pomelo: a varint runs past the end");
                }
                byte b = bytes[offset++];
                value |= (ulong)(b & 0x7F) << shift;
                if (b < 0x80)
                {
                    return value;
                }
            }
            throw new FormatException("Pomelo: a varint is longer than 10 bytes");
        }

        /// <summary>The wire type of a field type; a message type is length-delimited.</summary>
        public static int wireType(string type)
        {
            switch (type)
            {
                case "uInt32":
                case "int32":
                case "sInt32":
                case "uInt64":
                case "int64":
                case "sInt64":
                case "bool":
                    return WireVarint;
                case "double":
                    return WireFixed64;
                case "float":
                    return WireFixed32;
                default:
                    return WireLengthDelimited;
            }
        }

        /// <summary>Whether a repeated field of this type is packed into one length-delimited run.</summary>
        public static bool isPacked(string type)
        {
            return wireType(type) != WireLengthDelimited;
        }

        /// <summary>Finds a message type by name in the "__messages" of the scopes, innermost first.</summary>
        public static JsonObject findMessage(string type, List<JsonObject> scopes)
        {
            for (int i = scopes.Count - 1; i >= 0; i--)
            {
                var messages = scopes[i][MessagesKey] as JsonObject;
                var message = messages == null ? null : messages[type] as JsonObject;
                if (message != null)
                {
                    return message;
                }
            }
            throw new FormatException("Pomelo: unknown proto type " + type);
        }
    }
}
