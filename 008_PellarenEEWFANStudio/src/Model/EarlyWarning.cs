using System;

namespace Pellaren.EEW.FANStudio.Model {
	/// <summary>
	/// An earthquake early warning of one source of the feed: each revision of an event carries the
	/// same id and a higher update number. Times are China Standard Time.
	/// </summary>
	public abstract record class EarlyWarning {
		public string Id { get; init; }
		public int Updates { get; init; }
		public DateTime ShockTime { get; init; }
		public string PlaceName { get; init; }
		public float Latitude { get; init; }
		public float Longitude { get; init; }
		public float Magnitude { get; init; }
		public bool IsFinal { get; init; }
		public bool IsCancel { get; init; }
	}

	/// <summary>
	/// 中国地震预警网 (also its provincial warnings)
	/// </summary>
	public sealed record class CEAEEW : EarlyWarning {
		public float? Depth { get; init; }
		public DateTime? UpdateTime { get; init; }
		public float? EpiIntensity { get; init; }
	}
	/// <summary>
	/// 中央氣象署
	/// </summary>
	public sealed record class CWAEEW : EarlyWarning {
		public float Depth { get; init; }
	}
	/// <summary>
	/// 福建地震局
	/// </summary>
	public sealed record class FujianEEW : EarlyWarning {
		public DateTime SendTime { get; init; }
	}
	/// <summary>
	/// 成都高新减灾研究所 (ICL)
	/// </summary>
	public sealed record class ICLEEW : EarlyWarning {
		public float Depth { get; init; }
		public DateTime UpdateTime { get; init; }
		public float? EpiIntensity { get; init; }
	}
	/// <summary>
	/// ShakeAlert (USGS)
	/// </summary>
	public sealed record class ShakeAlertEEW : EarlyWarning;
	/// <summary>
	/// 四川地震局
	/// </summary>
	public sealed record class SichuanEEW : EarlyWarning {
		public DateTime CreateTime { get; init; }
		public float? EpiIntensity { get; init; }
	}
}
