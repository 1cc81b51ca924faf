namespace Pellaren.EEW.Report {
	/// <summary>
	/// Reports with an equal group key belong to one event.
	/// </summary>
	public interface IReportGroupKey;

	/// <summary>
	/// Reports with an equal unit key are revisions of one report. A unit key also groups.
	/// </summary>
	public interface IReportUnitKey : IReportGroupKey {
		/// <summary>
		/// Whether a report with the other key replaces one with this key.
		/// </summary>
		public bool IsCoveredBy(IReportUnitKey other) => Equals(other);
	}

	/// <summary>
	/// A group key matched against its neighbours in sort order rather than by equality.
	/// PreMatch is the cheap test that bounds the scan; Match decides.
	/// </summary>
	public interface ISortableReportGroupKey : IReportGroupKey, IComparable<ISortableReportGroupKey> {
		bool PreMatch(ISortableReportGroupKey other);
		bool Match(ISortableReportGroupKey other);
	}

	/// <summary>
	/// Orders the revisions of one unit. By default keys of one type compare by Serial.
	/// </summary>
	public interface IReportRevisionKey : IComparable<IReportRevisionKey> {
		public int? Serial => null;
		public bool IsCancellation => false;
		public bool IsFinalRevision => false;
		public bool IsComparableWith(IReportRevisionKey key) => key.GetType() == GetType() && Serial.HasValue && key.Serial.HasValue;
		int IComparable<IReportRevisionKey>.CompareTo(IReportRevisionKey? other) => Nullable.Compare(Serial, other?.Serial);
	}
}
