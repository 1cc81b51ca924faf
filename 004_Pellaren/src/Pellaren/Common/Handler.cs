namespace Pellaren.Common {
	/// <summary>
	/// An event handler with a typed argument.
	/// </summary>
	public delegate void Handler<in T>(object sender, T arg);
}
