using System.Collections.Generic;
using Pellaren.EEW;
using CultureInfo = System.Globalization.CultureInfo;

namespace Pellaren.EEW.Support;

#region Main interfaces
/// <summary>
/// The out modifier makes this covariant, so a generator of a derived type can be used where a
/// generator of its base type is expected.
/// </summary>
public interface IBasicGenerator<out TOut> : IGenerator<TOut> {
	/// <summary>
	/// The culture is passed by ref, so an implementation may replace the caller's CultureInfo
	/// variable.
	/// </summary>
	TOut GenerateText(object context, ref CultureInfo cultureInfo);
}

/// <summary>
/// TContext is limited to reference types, so param can be null.
/// </summary>
public interface IContextualGenerator<TContext, out TOut> : IBasicGenerator<TOut>, IContextedGenerator<TContext, TOut> where TContext : class {
	TOut GenerateWithContext(object context, TContext param, ref CultureInfo cultureInfo);
}
#endregion Main interfaces

#region Utilities

#region Interfaces
public interface ITagTypeFilter {
	IEnumerable<TagTypeKey> FilterTagTypes(IEnumerable<TagTypeKey> keys);
}
#endregion Interfaces

/// <summary>
/// The values are explicit and run from 0 to 3, so code that casts to or from int depends on them
/// staying as they are.
/// </summary>
public enum Step {
	First = 0,
	Second = 1,
	Third = 2,
	Fourth = 3,
}

public delegate void ItemCallback<T>(T item, Step step);
#endregion Utilities
