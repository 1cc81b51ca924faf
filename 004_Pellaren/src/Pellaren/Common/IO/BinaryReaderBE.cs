using System.Buffers.Binary;

namespace Pellaren.Common.IO {
	/// <summary>
	/// A <see cref="BinaryReader"/> that reads numbers big-endian, as font files store them.
	/// </summary>
	public class BinaryReaderBE(Stream input) : BinaryReader(input) {
		public override ushort ReadUInt16() => BinaryPrimitives.ReverseEndianness(base.ReadUInt16());
		public override uint ReadUInt32() => BinaryPrimitives.ReverseEndianness(base.ReadUInt32());
	}
}
