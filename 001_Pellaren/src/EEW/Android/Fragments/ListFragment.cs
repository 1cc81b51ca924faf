namespace Pellaren.EEW.Android.Fragments {
	/// <summary>
	/// The report list the app opens on (the overview screen) as a navigation destination.
	/// </summary>
	static class ListFragment {
		/// <summary>
		/// Its destination id, the start of the navigation graph.
		/// </summary>
		public const int FragmentId = Resource.Id.nav_overview;
	}
}
