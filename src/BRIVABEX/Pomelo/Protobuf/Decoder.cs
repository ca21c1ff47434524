/*
 * Reads unsigned base-128 varints, seven bits per byte with the lowest group first, and zigzag
 * signed values built on them. Each method first hands the call to an IFix patch when one is
 * registered for its id.
 */
using System;
using System.Text;
using SimpleJson;

namespace BRIVABEX.Pomelo.Protobuf 
{
    public class Decoder 
    {
		[IFix.Core.IDTagAttribute(0)]
		public static uint decodeUInt32(int offset, byte[] bytes, out int length)
		{
			if (IFix.WrappersManagerImpl.IsPatched(39101)) {
				return IFix.WrappersManagerImpl.GetPatch (39101).__Gen_Wrap_1456 (offset, bytes, out length);
			}
			{ UInt32 val = 0;
			length = 0;
			for (int i = offset; i < bytes.Length; i++)
			{
				length++;
				UInt32 m = System.Convert.ToUInt32(bytes[i]);
				// Bytes {0xAC, 0x02} give 44 + 2*128 = 300 with length 2. With no byte below 0x80,
				// reading runs to the array's end.
				val += System.Convert.ToUInt32((m & 0x7f) * Math.Pow(0x80, i-offset));
				if (m < 0x80)
					break;
			}
			return val; }
		}

		[IFix.Core.IDTagAttribute(1)]
		public static uint decodeUInt32(byte[] bytes)
		{
			if (IFix.WrappersManagerImpl.IsPatched(39102)) {
				return IFix.WrappersManagerImpl.GetPatch (39102).__Gen_Wrap_86 (bytes);
			}
			int length;
			return decodeUInt32 (0, bytes, out length);

		}

		public static int decodeSInt32(byte[] bytes)
        {
			if (IFix.WrappersManagerImpl.IsPatched(39103)) {
				return IFix.WrappersManagerImpl.GetPatch (39103).__Gen_Wrap_1 (bytes);
			}
			{ var n = decodeUInt32(bytes);
			// Zigzag decoding: an odd n is negative, so n=3 gives (1+3)/2 * -1 = -2, and n=4 gives
			// 2.
			var sign = n % 2 == 1 ? -1 : 1;
			return System.Convert.ToInt32((n % 2 + n) / 2 * sign); }
        }

	}
}
