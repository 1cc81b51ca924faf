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
	TOut GenerateText(object value, ref CultureInfo cultureInfo);
}

/// <summary>
/// TContext is limited to reference types, so context can be null.
/// </summary>
public interface IContextualGenerator<TContext, out TOut> : IBasicGenerator<TOut>, IContextedGenerator<TContext, TOut> where TContext : class {
	TOut GenerateWithContext(object value, TContext context, ref CultureInfo cultureInfo);
}
#endregion Main interfaces
