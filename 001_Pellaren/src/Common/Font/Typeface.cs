using System.Text;

namespace Pellaren.Common.Font {
	/// <summary>
	/// Provides extensions to <see cref="BinaryReader"/>.
	/// </summary>
	public static class BinaryReaderExtensions {
		/// <summary>
		/// Reads a tag.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns>The tag string read from the stream.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <c>null</c>.</exception>
		public static string ReadTag(this BinaryReader reader) {
			ArgumentNullException.ThrowIfNull(reader);

			// This always asks for 4 bytes. Near the end of the stream ReadBytes returns fewer,
			// giving a shorter tag that matches no known tag.
			return Encoding.ASCII.GetString(reader.ReadBytes(4));
		}
	}

	/// <summary>
	/// Represents a typeface.
	/// </summary>
	public class Typeface {
		/// <summary>
		/// The font file.
		/// </summary>
		public FileInfo File { get; private set; }

		/// <summary>
		/// The zero-based index of this typeface in the font file.
		/// </summary>
		public int IndexInFile { get; private set; }

		/// <summary>
		/// Font family name.
		/// </summary>
		public string FamilyName { get; protected set; }

		/// <summary>
		/// Font subfamily name.
		/// </summary>
		public string SubfamilyName { get; protected set; }

		/// <summary>
		/// Full font name that reflects all family and relevant subfamily descriptors.
		/// </summary>
		public string FullName { get; protected set; }

		/// <summary>
		/// Initializes a new instance of <see cref="Typeface"/> from the reader without changing its position, and assigns <see cref="File"/> to <paramref name="file"/>.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="file">The font file.</param>
		/// <param name="index">The zero-based index of this typeface in the font file.</param>
		public Typeface(BinaryReader reader, FileInfo file, int index) {
			ArgumentNullException.ThrowIfNull(reader);

			File = file;
			IndexInFile = index;

			// This reads from wherever the caller positioned the reader: 0 for a single-face file,
			// or the directory offset for a collection entry.
			var tableDirectory = new TableDirectory(reader, (uint)reader.BaseStream.Position);
			// Single throws unless there is exactly one name table. Callers wrap such failures as
			// InvalidOperationException.
			var nameTable = (NameTable)tableDirectory.GetSubTable(tableDirectory.GetItems().Where(i => i.TableTag == "name").Single())!;
			// Each name takes the first decodable record with that ID in table order, whatever its
			// platform or language. First throws if no record decoded.
			FamilyName = nameTable.GetItems().Where(i => i.NameID == NameID.FontFamilyName && i.Value != null).Select(i => i.Value).First()!;
			SubfamilyName = nameTable.GetItems().Where(i => i.NameID == NameID.FontSubfamilyName && i.Value != null).Select(i => i.Value).First()!;
			FullName = nameTable.GetItems().Where(i => i.NameID == NameID.FullFontName && i.Value != null).Select(i => i.Value).First()!;
		}
	}
}
