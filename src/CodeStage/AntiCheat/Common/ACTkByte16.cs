/*
 * Holds sixteen bytes as separate public fields in one serializable value type, so a fixed-size
 * block is copied by value rather than shared like an array.
 */
using System;

namespace CodeStage.AntiCheat.Common
{
	[Serializable]
	public struct ACTkByte16
	{
		public byte Byte1;
		public byte Byte2;
		public byte Byte3;
		public byte Byte4;
		public byte Byte5;
		public byte Byte6;
		public byte Byte7;
		public byte Byte8;
		public byte Byte9;
		public byte Byte10;
		public byte Byte11;
		public byte Byte12;
		public byte Byte13;
		public byte Byte14;
		public byte Byte15;
		public byte Byte16;
	}
}
