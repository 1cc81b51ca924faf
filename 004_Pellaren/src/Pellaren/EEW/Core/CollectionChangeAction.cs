namespace Pellaren.EEW.Core {
	/// <summary>
	/// What happened to an item of a watched collection. An item that already exists is replayed
	/// to a new subscriber as Existing, which is also called Sync and Reset.
	/// </summary>
	public enum CollectionChangeAction {
		Add,
		Remove,
		Existing,
		Sync = Existing,
		Reset = Existing,
	}

	public delegate void CollectionChangedHandler<in T>(T item, CollectionChangeAction action);
}
