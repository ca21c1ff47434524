/*
 * Wraps a route-keyed encoder and decoder built from separate JSON proto tables. Callers pass a
 * route plus a JSON message or a byte buffer. Each call defers to an IFix patch when one is
 * registered.
 */
using SimpleJson;

namespace BRIVABEX.Pomelo.Protobuf
{
	public class Protobuf {

		MsgDecoder decoder;
		MsgEncoder encoder;

		public Protobuf(JsonObject encodeProtos, JsonObject decodeProtos){
			encoder = new MsgEncoder(encodeProtos);
			decoder = new MsgDecoder(decodeProtos);
		}

		public byte[] encode(string route, JsonObject msg)
		{
			if (IFix.WrappersManagerImpl.IsPatched (230)) {
				return IFix.WrappersManagerImpl.GetPatch (230).__Gen_Wrap_66 (this, route, msg);
			}
			return encoder.encode (route, msg);
		}

		public JsonObject decode(string route, byte[] buffer)
		{
			if (IFix.WrappersManagerImpl.IsPatched(39121)) {
				return IFix.WrappersManagerImpl.GetPatch (39121).__Gen_Wrap_1459 (this, route, buffer);
			}
			return decoder.decode(route, buffer);
		}
	}
}
