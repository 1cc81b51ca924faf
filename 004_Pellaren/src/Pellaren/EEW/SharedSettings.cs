using System.Text;

namespace Pellaren.EEW {
	/// <summary>
	/// Settings that every part reads: the User-Agent sent with web requests and the text encoding.
	/// </summary>
	public static class SharedSettings {
		public static string UserAgent { get; set; } = "Pellaren.EEW/1.0";
		public static Encoding Encoding { get; set; } = new UTF8Encoding(false);
	}
}
