using System.Security;

namespace Pellaren.Common.Font {
	/// <summary>
	/// Represents a font manager.
	/// </summary>
	public class FontManager {
		/// <summary>
		/// Maps a full name to the corresponding typeface.
		/// </summary>
		public IReadOnlyDictionary<string, Typeface> MapFullNameToTypeface { get; private set; }

		/// <summary>
		/// Maps a family name to the corresponding typefaces.
		/// </summary>
		public IReadOnlyDictionary<string, IReadOnlyCollection<Typeface>> MapNameToTypefaces { get; private set; }

		/// <summary>
		/// Initializes a new instance of <see cref="FontManager"/>.
		/// </summary>
		public FontManager() {
			var fullname_map = new Dictionary<string, Typeface>();
			var name_map = new Dictionary<string, List<Typeface>>();
			// The whole scan runs here, so the constructor returns only after every file in the
			// directory has been read.
			foreach (var typeface in EnumerateAllTypefaces()) {
				// The first full name wins. A later face with the same full name is dropped from
				// both maps, so a family list never holds two faces with one full name. Which copy
				// wins depends on file enumeration order, and keys compare case-sensitively.
				if (fullname_map.TryAdd(typeface.FullName, typeface)) {
					if (!name_map.TryGetValue(typeface.FamilyName, out var list))
						name_map.Add(typeface.FamilyName, list = []);
					list.Add(typeface);
				}
			}
			MapFullNameToTypeface = fullname_map;
			// Rebuilt only to expose each List as an IReadOnlyCollection.
			MapNameToTypefaces = name_map.ToDictionary(i => i.Key, IReadOnlyCollection<Typeface> (i) => i.Value);
		}

		/// <summary>
		/// Enumerates all installed typefaces.
		/// </summary>
		/// <returns>The collection of all installed typefaces.</returns>
		protected static IEnumerable<Typeface> EnumerateAllTypefaces() {
			return ScanDirectoryForTypefaces("/system/fonts");
		}

		/// <summary>
		/// Scans a directory.
		/// </summary>
		/// <param name="dir">The directory path.</param>
		/// <returns>A collection of <see cref="Typeface"/> found in the files of <paramref name="dir"/>.</returns>
		protected static IEnumerable<Typeface> ScanDirectoryForTypefaces(string dir) {
			foreach (var f in new DirectoryInfo(dir).EnumerateFiles()) {
				FontFile? file;
				try {
					// Unsupported extensions give null. Files that cannot be opened, or whose
					// collection header is invalid, are skipped by the catches below.
					file = FontFile.Create(f);
				}
				catch (InvalidOperationException) {
					continue;
				}
				catch (IOException) {
					continue;
				}
				catch (SecurityException) {
					continue;
				}
				catch (UnauthorizedAccessException) {
					continue;
				}
				if (file != null) {
					var enumerator = file.GetEnumerator();
					while (enumerator.MoveNext()) {
						Typeface typeface;
						try {
							typeface = enumerator.Current;
						}
						catch (InvalidOperationException) {
							// A face that fails to parse is skipped, and later faces in the same
							// collection are still returned.
							continue;
						}
						yield return typeface;
					}
					// Each Typeface is fully read before it is yielded, so closing here does not
					// affect faces already returned.
					file.Close();
				}
			}
		}
	}
}
