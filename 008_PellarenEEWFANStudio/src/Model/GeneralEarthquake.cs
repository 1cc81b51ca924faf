using System;

namespace Pellaren.EEW.FANStudio.Model {
	/// <summary>
	/// An earthquake report of one source of the feed; the shock time is China Standard Time. The
	/// sources with no map generator of their own are drawn as this.
	/// </summary>
	public record class GeneralEarthquake {
		public string Id { get; init; }
		public DateTime ShockTime { get; init; }
		public string PlaceName { get; init; }
		public float Latitude { get; init; }
		public float Longitude { get; init; }
		public float Magnitude { get; init; }
		public float? Depth { get; init; }
	}

	/// <summary>
	/// 北京地震局
	/// </summary>
	public sealed record class BeijingEarthquake : GeneralEarthquake;
	/// <summary>
	/// Bureau Central Sismologique Français
	/// </summary>
	public sealed record class BCSFEarthquake : GeneralEarthquake;
	/// <summary>
	/// 中国地震台网: an automatic report ("[自动测定]") is followed by the official one ("[正式测定]").
	/// </summary>
	public sealed record class CENCEarthquake : GeneralEarthquake {
		public string InfoTypeName { get; init; }
	}
	/// <summary>
	/// European-Mediterranean Seismological Centre
	/// </summary>
	public sealed record class EMSCEarthquake : GeneralEarthquake;
	/// <summary>
	/// FSSN
	/// </summary>
	public sealed record class FSSNEarthquake : GeneralEarthquake;
	/// <summary>
	/// GFZ Helmholtz Centre for Geosciences
	/// </summary>
	public sealed record class GFZEarthquake : GeneralEarthquake;
	/// <summary>
	/// 广西地震局
	/// </summary>
	public sealed record class GuangxiEarthquake : GeneralEarthquake;
	/// <summary>
	/// 香港天文台
	/// </summary>
	public sealed record class HKOEarthquake : GeneralEarthquake;
	/// <summary>
	/// 기상청 (Korea Meteorological Administration)
	/// </summary>
	public sealed record class KMAEarthquake : GeneralEarthquake;
	/// <summary>
	/// 宁夏地震局
	/// </summary>
	public sealed record class NingxiaEarthquake : GeneralEarthquake;
	/// <summary>
	/// 山西地震局
	/// </summary>
	public sealed record class ShanxiEarthquake : GeneralEarthquake;
	/// <summary>
	/// Universidade de São Paulo
	/// </summary>
	public sealed record class USPEarthquake : GeneralEarthquake;
}
