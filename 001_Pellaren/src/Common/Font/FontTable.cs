using System.Text;

namespace Pellaren.Common.Font {
	/// <summary>
	/// Represents a font table.
	/// </summary>
	/// <typeparam name="T">The type of contained items.</typeparam>
	public abstract class FontTable<T> {
		/// <summary>
		/// Gets the contents of the table.
		/// </summary>
		/// <returns>The contents of the table.</returns>
		public abstract IReadOnlyList<T> GetItems();

		/// <summary>
		/// The offset of the table relative to the file start.
		/// </summary>
		protected uint Offset { get; private set; }

		/// <summary>
		/// The reader.
		/// </summary>
		protected BinaryReader Reader { get; private set; }

		/// <summary>
		/// Initializes a new instance of <see cref="FontTable{T}"/> and sets the position of the reader to the table start.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="offset">The offset of the table relative to the file start.</param>
		protected FontTable(BinaryReader reader, uint offset) {
			Reader = reader ?? throw new ArgumentNullException(nameof(reader));
			Offset = offset;
			// Derived constructors read their fields in sequence from here, so the seek must
			// happen before any read. Offsets are absolute, counted from the start of the file.
			reader.BaseStream.Position = offset;
		}
	}

	/// <summary>
	/// Represents a nested font table.
	/// </summary>
	/// <typeparam name="T">The type of contained items.</typeparam>
	/// <typeparam name="TSubTable">The type of a subtable belonging to each item.</typeparam>
	public abstract class FontTable<T, TSubTable> : FontTable<T> {
		/// <summary>
		/// Gets the subtable of an item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>The subtable.</returns>
		public abstract TSubTable GetSubTable(T item);

		/// <inheritdoc/>
		protected FontTable(BinaryReader reader, uint offset) : base(reader, offset) { }
	}

	/// <summary>
	/// Represents a TTC header table.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/otff#ttc-header</para>
	/// </summary>
	// https://learn.microsoft.com/en-us/typography/opentype/spec/otff#ttc-header
	public sealed class TTCHeader : FontTable<uint, TableDirectory> {
		private readonly string ttcTag;
		private readonly ushort majorVersion;
		private readonly ushort minorVersion;
		private readonly uint numFonts;

		private readonly List<uint> tableDirectoryOffsets = [];
		private readonly string dsigTag;
		private readonly uint dsigLength;
		private readonly uint dsigOffset;

		/// <param name="reader">The reader.</param>
		/// <param name="offset">The offset of the table relative to the file start.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <c>null</c>.</exception>
		/// <exception cref="NotSupportedException">Unsupported version.</exception>
		public TTCHeader(BinaryReader reader, uint offset) : base(reader, offset) {
			ArgumentNullException.ThrowIfNull(reader);

			ttcTag = reader.ReadTag();
			// The tag and the minor version gate the format. The major version is not checked, and
			// only version 2 adds the DSIG fields.
			if (ttcTag != "ttcf") throw new NotSupportedException();
			majorVersion = reader.ReadUInt16();
			minorVersion = reader.ReadUInt16();
			if (minorVersion != 0) throw new NotSupportedException();
			numFonts = reader.ReadUInt32();

			// There is one 4-byte offset per font after the 12-byte header. With 3 fonts the
			// offsets fill bytes 12 to 23, and a version-2 DSIG block starts at 24. A corrupt
			// count keeps reading until the stream ends and fails there.
			for (uint i = 0; i < numFonts; i++) {
				tableDirectoryOffsets.Add(reader.ReadUInt32());
			}

			if (majorVersion == 2) {
				dsigTag = reader.ReadTag();
				dsigLength = reader.ReadUInt32();
				dsigOffset = reader.ReadUInt32();
			}
		}

		/// <inheritdoc />
		public override IReadOnlyList<uint> GetItems() {
			return tableDirectoryOffsets;
		}

		/// <inheritdoc />
		public override TableDirectory GetSubTable(uint item) {
			// Constructing the directory seeks the shared reader away from this header.
			return new TableDirectory(Reader, item);
		}
	}

	/// <summary>
	/// Represents a table directory.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/otff#table-directory</para>
	/// </summary>
	public sealed class TableDirectory : FontTable<TableRecord, object?> {
		private readonly uint sfntVersion;
		private readonly ushort numTables;
		private readonly ushort searchRange;
		private readonly ushort entrySelector;
		private readonly ushort rangeShift;

		private readonly List<TableRecord> tableRecords = [];

		/// <param name="reader">The reader.</param>
		/// <param name="offset">The offset of the table relative to the file start.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <c>null</c>.</exception>
		/// <exception cref="NotSupportedException">Unsupported version.</exception>
		public TableDirectory(BinaryReader reader, uint offset) : base(reader, offset) {
			ArgumentNullException.ThrowIfNull(reader);

			sfntVersion = reader.ReadUInt32();
			// Four version values are accepted. Any other value makes the file unsupported.
			switch (sfntVersion) {
				case 0x00010000:
				case 0x4F54544F:
				case 0x74727565:
				case 0x74797031:
					break;
				default:
					throw new NotSupportedException();
			}

			numTables = reader.ReadUInt16();
			// These fields are read only to step over them, since lookups below are linear.
			searchRange = reader.ReadUInt16();
			entrySelector = reader.ReadUInt16();
			rangeShift = reader.ReadUInt16();

			// Each record is 16 bytes and follows the 12-byte header. With 10 tables the records
			// end at offset + 172.
			for (int i = 0; i < numTables; i++) {
				tableRecords.Add(new TableRecord {
					TableTag = reader.ReadTag(),
					Checksum = reader.ReadUInt32(),
					Offset = reader.ReadUInt32(),
					Length = reader.ReadUInt32()
				});
			}
		}

		/// <inheritdoc />
		public override IReadOnlyList<TableRecord> GetItems() {
			return tableRecords;
		}

		/// <inheritdoc />
		public override object? GetSubTable(TableRecord item) {
			// Only the name and meta tables are parsed, and any other tag throws
			// NotImplementedException. Each call seeks the shared reader to the table.
			return item.TableTag switch {
				"name" => new NameTable(Reader, item.Offset),
				"meta" => new MetaTable(Reader, item.Offset),
				_ => throw new NotImplementedException(),
			};
		}
	}

	// https://learn.microsoft.com/en-us/typography/opentype/spec/otff#table-directory
	/// <summary>
	/// Represents a table record.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/otff#table-directory</para>
	/// </summary>
	/// <param name="TableTag">Table identifier.</param>
	/// <param name="Checksum">CheckSum for this table.</param>
	/// <param name="Offset">Offset from beginning of sfnt.</param>
	/// <param name="Length">Length of this table.</param>
	public record struct TableRecord(string TableTag, uint Checksum, uint Offset, uint Length);

	/// <summary>
	/// Represents a name table.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/name</para>
	/// </summary>
	public sealed class NameTable : FontTable<NameRecord> {

		private readonly ushort version;
		private readonly ushort count;
		private readonly ushort storageOffset;
		private readonly ushort langTagCount;

		private readonly List<NameRecord> nameRecord = [];
		private readonly List<LangTagRecord> langTagRecord = [];

		/// <param name="reader">The reader.</param>
		/// <param name="offset">The offset of the table relative to the file start.</param>
		public NameTable(BinaryReader reader, uint offset) : base(reader, offset) {
			version = reader.ReadUInt16();
			count = reader.ReadUInt16();
			storageOffset = reader.ReadUInt16();

			// All records are read before any string is loaded, because Load seeks into string
			// storage and would lose the record position.
			for (ushort i = 0; i < count; i++) {
				nameRecord.Add(new NameRecord(reader.ReadUInt16(), reader.ReadUInt16(), reader.ReadUInt16(), (NameID)reader.ReadUInt16(), reader.ReadUInt16(), reader.ReadUInt16()));
			}
			// Version 1 appends language-tag records directly after the name records. Any other
			// version is read as version 0.
			if (version == 1) {
				langTagCount = reader.ReadUInt16();
				for (ushort i = 0; i < langTagCount; i++) {
					langTagRecord.Add(new LangTagRecord(reader.ReadUInt16(), reader.ReadUInt16()));
				}
			}
			// String offsets count from the table start plus storageOffset. For a table at 0x1000
			// with storageOffset 0x60, a record with offset 0x10 is read from 0x1070.
			foreach (var record in nameRecord) record.Load(reader, offset + storageOffset);
			if (version == 1) {
				foreach (var record in langTagRecord) record.Load(reader, offset + storageOffset);
			}
		}

		/// <inheritdoc />
		public sealed override IReadOnlyList<NameRecord> GetItems() {
			return nameRecord;
		}
	}

	/// <summary>
	/// Represents a name record.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/name#name-records</para>
	/// </summary>
	public class NameRecord {
		private readonly ushort length;
		private readonly ushort stringOffset;

		/// <param name="platformID">Platform identifier.</param>
		/// <param name="encodingID">Platform-specific encoding identifier.</param>
		/// <param name="languageID">Language identifier.</param>
		/// <param name="nameID">Name identifier.</param>
		/// <param name="length">Name string length in bytes.</param>
		/// <param name="stringOffset">Name string offset in bytes from stringOffset in name table.</param>
		public NameRecord(ushort platformID, ushort encodingID, ushort languageID, NameID nameID, ushort length, ushort stringOffset) {
			this.length = length;
			this.stringOffset = stringOffset;

			PlatformID = platformID;
			EncodingID = encodingID;
			LanguageID = languageID;
			NameID = nameID;
		}

		/// <summary>
		/// Platform identifier.
		/// </summary>
		public ushort PlatformID { get; private set; }

		/// <summary>
		/// Platform-specific encoding identifier.
		/// </summary>
		public ushort EncodingID { get; private set; }

		/// <summary>
		/// Language tag or language identifier.
		/// </summary>
		public ushort LanguageID { get; private set; }

		/// <summary>
		/// Name identifier.
		/// </summary>
		public NameID NameID { get; private set; }

		/// <summary>
		/// Name string.
		/// </summary>
		public string? Value { get; private set; }

		/// <summary>
		/// Loads <see cref="Value"/>.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="origin">The origin from which to calculate <see cref="Value"/> offset.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <c>null</c>.</exception>
		public void Load(BinaryReader reader, uint origin) {
			ArgumentNullException.ThrowIfNull(reader);

			// The position is set before the encoding is chosen. For any platform other than 0, 1
			// or 3, the method returns with Value still null.
			reader.BaseStream.Position = origin + stringOffset;
			Encoding encoding;
			try {
				switch (PlatformID) {
					// Platforms 0 and 3 are read as UTF-16 big-endian. Platform 1 maps its
					// encoding ID onto code pages from 10000, so ID 0 asks for code page 10000.
					case 0:
						encoding = Encoding.BigEndianUnicode;
						break;
					case 1:
						encoding = Encoding.GetEncoding(10000 + EncodingID);
						break;
					case 3:
						// https://learn.microsoft.com/en-us/typography/opentype/spec/name#windows-platform-platform-id--3
						// https://learn.microsoft.com/en-us/typography/opentype/spec/name#windows-encoding-ids
						encoding = Encoding.BigEndianUnicode;
						break;
					default:
						return;
				}
			}
			catch (NotSupportedException) {
				// A code page the runtime cannot provide leaves Value null instead of failing the
				// whole table.
				return;
			}
			catch (ArgumentException) {
				return;
			}

			Value = encoding.GetString(reader.ReadBytes(length));
		}
	}

	/// <summary>
	/// Represents a language-tag table.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/name#language-tag-record</para>
	/// </summary>
	public class LangTagRecord(ushort length, ushort langTagOffset) {
		private readonly ushort length = length;
		private readonly ushort langTagOffset = langTagOffset;

		/// <summary>
		/// Language-tag string.
		/// </summary>
		public string? Value { get; private set; }

		/// <summary>
		/// Loads <see cref="Value"/>.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="origin">The origin from which to calculate <see cref="Value"/> offset.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <c>null</c>.</exception>
		public void Load(BinaryReader reader, uint origin) {
			ArgumentNullException.ThrowIfNull(reader);

			// Language tags are always UTF-16 big-endian, at offsets from the same storage origin
			// as the name strings.
			reader.BaseStream.Position = origin + langTagOffset;
			Value = Encoding.BigEndianUnicode.GetString(reader.ReadBytes(length));
		}
	}

	// https://learn.microsoft.com/en-us/typography/opentype/spec/otff#metatable-overview
	/// <summary>
	/// Represents a metadata table.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/otff#metatable-overview</para>
	/// </summary>
	public sealed class MetaTable : FontTable<DataMap> {

		private readonly uint version;
		private readonly uint flags;
		private readonly uint dataMapCount;

		private readonly List<DataMap> dataMaps = [];

		/// <param name="reader">The reader.</param>
		/// <param name="offset">The offset of the table relative to the file start.</param>
		/// <exception cref="NotSupportedException">Unsupported version.</exception>
		public MetaTable(BinaryReader reader, uint offset) : base(reader, offset) {
			version = reader.ReadUInt32();
			// Only version 1 is accepted.
			if (version != 1) throw new NotSupportedException();
			flags = reader.ReadUInt32();
			reader.ReadUInt32(); // reserved
			dataMapCount = reader.ReadUInt32();

			for (uint i = 0; i < dataMapCount; i++) {
				dataMaps.Add(new DataMap(reader.ReadTag(), reader.ReadUInt32(), reader.ReadUInt32()));
			}
			// Data offsets count from the start of this meta table, not from the file, so the
			// origin is the table offset. All maps are read before any data is loaded, because
			// Load moves the reader.
			foreach (var record in dataMaps) record.Load(reader, offset);
		}

		/// <inheritdoc />
		public sealed override IReadOnlyList<DataMap> GetItems() {
			return dataMaps;
		}
	}

	/// <summary>
	/// Represents a data map record.
	/// <para>https://learn.microsoft.com/en-us/typography/opentype/spec/otff#mapping-table-records</para>
	/// </summary>
	public class DataMap {
		// https://learn.microsoft.com/en-us/typography/opentype/spec/otff#existing-metadata-tags

		private readonly uint dataOffset;
		private readonly uint dataLength;

		/// <param name="tag">Tag indicating the type of metadata.</param>
		/// <param name="dataOffset">Offset in bytes from the beginning of the metadata table.</param>
		/// <param name="dataLength">Length of data, in bytes.</param>
		public DataMap(string tag, uint dataOffset, uint dataLength) {
			this.dataOffset = dataOffset;
			this.dataLength = dataLength;
			Tag = tag;
		}

		/// <summary>
		/// Tag indicating the type of metadata.
		/// </summary>
		public string Tag { get; private set; }

		/// <summary>
		/// Metadata string.
		/// </summary>
		public string? Value { get; private set; }

		/// <summary>
		/// Loads <see cref="Value"/>.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="origin">The origin from which to calculate <see cref="Value"/> offset.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <c>null</c>.</exception>
		public void Load(BinaryReader reader, uint origin) {
			ArgumentNullException.ThrowIfNull(reader);

			reader.BaseStream.Position = origin + dataOffset;
			// The data is read as ASCII. The cast turns a length above int.MaxValue negative, and
			// ReadBytes then throws.
			Value = Encoding.ASCII.GetString(reader.ReadBytes((int)dataLength));
		}
	}
}
