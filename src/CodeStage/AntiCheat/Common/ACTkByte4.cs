/*
 * Holds four bytes as separate fields in one serializable value type.
 */
using System;

namespace CodeStage.AntiCheat.Common
{
	[Serializable]
	public struct ACTkByte4
	{
		public byte Byte1;
		public byte Byte2;
		public byte Byte3;
		public byte Byte4;
	}
}
