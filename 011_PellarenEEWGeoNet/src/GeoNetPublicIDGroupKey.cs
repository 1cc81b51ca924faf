/*
 * Wraps a public ID string as a report group key, so keys holding equal IDs compare equal by
 * record value equality.
 */
using Pellaren.EEW.Report;
using System.Diagnostics.CodeAnalysis;

namespace Pellaren.EEW.GeoNet {

	[SuppressMessage("Style", "IDE0032")]
	internal sealed record GeoNetPublicIDGroupKey : IReportGroupKey {
		public string PublicID { get; }
		public GeoNetPublicIDGroupKey(string publicId) {
			PublicID = publicId;
		}
	}
}
