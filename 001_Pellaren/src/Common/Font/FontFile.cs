using System.Collections;
using Pellaren.Common.IO;

namespace Pellaren.Common.Font {
	/// <summary>
	/// Represents a font file.
	/// </summary>
	public abstract class FontFile : IEnumerable<Typeface> {
		/// <summary>
		/// The number of typefaces in the font file.
		/// </summary>
		public abstract int Count { get; }

		/// <param name="index">Zero-based index of the font in the font file.</param>
		/// <returns>The typeface at the index.</returns>
		public abstract Typeface this[int index] { get; }

		/// <param name="file">The font file.</param>
		protected FontFile(FileInfo file) {
			File = file;
			// The stream opens here and stays open until Close. Every table and typeface in this
			// file reads through this one reader, so each read depends on where the previous one
			// left the position.
			Reader = new BinaryReaderBE(new FileStream(file.FullName, FileMode.Open, FileAccess.Read));
		}

		/// <summary>
		/// The font file.
		/// </summary>
		protected FileInfo File { get; private set; }

		/// <summary>
		/// The reader.
		/// </summary>
		protected BinaryReader Reader { get; private set; }

		/// <summary>
		/// Closes the file.
		/// </summary>
		public void Close() {
			// A Typeface keeps no reference to the reader, so typefaces already built stay usable
			// after the file is closed.
			Reader.Close();
		}

		/// <summary>
		/// Creates an instance of <see cref="FontFile"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="file"/> is <c>null</c>.</exception>
		/// <returns>The instance, or <c>null</c> indicating the format is not supported.</returns>
		public static FontFile? Create(FileInfo file) {
			ArgumentNullException.ThrowIfNull(file);
			// The extension match is case-sensitive, so "Font.TTF" yields null, not a parser. The
			// constructors open the file, so I/O errors surface here.
			return file.Extension switch {
				".ttf" or ".otf" => new FontFileTTF(file),
				".ttc" or ".otc" => new FontFileTTC(file),
				_ => null,
			};
		}

		/// <summary>
		/// Gets an enumerator.
		/// </summary>
		/// <returns>The enumerator.</returns>
		public Enumerator GetEnumerator() {
			return new Enumerator(this);
		}
		IEnumerator<Typeface> IEnumerable<Typeface>.GetEnumerator() {
			return GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		/// <summary>
		/// An enumerator.
		/// </summary>
		public struct Enumerator : IEnumerator<Typeface> {
			private readonly FontFile _self;
			private int _index;

			/// <param name="self">The <see cref="FontFile"/>.</param>
			internal Enumerator(FontFile self) {
				_self = self;
				// -1 means not started and -2 means ended or disposed. Current throws for both.
				_index = -1;
			}

			/// <summary>
			/// Retrieves the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <exception cref="InvalidOperationException"><see cref="Enumerator.MoveNext"/> was not called, or reached the end.</exception>
			/// <returns>The element in the collection at the current position of the enumerator.</returns>
			public readonly Typeface Current {
				get {
					if (_index < 0) throw new InvalidOperationException(_index == -1 ? "Enum not started" : "Enum ended");
					// A typeface that fails to parse throws InvalidOperationException here. The
					// next MoveNext still advances past it.
					return _self[_index];
				}
			}
			readonly object IEnumerator.Current => Current;

			/// <summary>
			/// Releases resources.
			/// </summary>
			public void Dispose() {
				_index = -2;
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns><c>true</c> if the enumerator was successfully advanced to the next element; <c>false</c> if the enumerator has passed the end of the collection.</returns>
			public bool MoveNext() {
				if (_index == -2) return false;
				_index++;
				if (_index >= _self.Count) {
					_index = -2;
					return false;
				}
				return true;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset() {
				// This also restarts an enumerator that has ended or been disposed.
				_index = -1;
			}
		}
	}

	/// <summary>
	/// Represents a TTF/OTF font file, which contains a single typeface.
	/// </summary>
	/// <param name="file">The font file.</param>
	public class FontFileTTF(FileInfo file) : FontFile(file) {
		/// <inheritdoc />
		public override int Count => 1;

		/// <inheritdoc />
		public override Typeface this[int index] {
			get {
				// A single-face file has only index 0.
				ArgumentOutOfRangeException.ThrowIfNotEqual(index, 0);
				// Typeface reads its table directory from the current position, which for a
				// single-face file is the file start.
				Reader.BaseStream.Position = 0;
				try {
					return new Typeface(Reader, File, index);
				}
				catch (Exception) {
					// Any parse failure becomes InvalidOperationException, which the directory
					// scan treats as a face to skip.
					throw new InvalidOperationException("Invalid font");
				}
			}
		}
	}

	/// <summary>
	/// Represents a TTC/OTC font collection file.
	/// </summary>
	public class FontFileTTC : FontFile {
		private readonly IReadOnlyList<uint> _offsets;

		/// <inheritdoc />
		public override int Count => _offsets.Count;

		/// <inheritdoc />
		public override Typeface this[int index] {
			get {
				if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException(nameof(index));
				// Typeface reads its table directory from the current position, so this seek must
				// come first.
				Reader.BaseStream.Position = _offsets[index];
				try {
					return new Typeface(Reader, File, index);
				}
				catch (Exception) {
					throw new InvalidOperationException("Invalid font");
				}
			}
		}

		/// <param name="file">The font file.</param>
		/// <exception cref="InvalidOperationException">The file is invalid.</exception>
		public FontFileTTC(FileInfo file) : base(file) {
			try {
				// The collection header sits at the start of the file. Its entries are
				// table-directory offsets counted from the file start.
				_offsets = new TTCHeader(Reader, 0).GetItems();
			}
			catch (Exception) {
				throw new InvalidOperationException("Invalid font");
			}
		}
	}
}
