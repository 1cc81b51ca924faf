using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Pellaren.Common.Compat {
	/// <summary>
	/// Argument checks shared by every part.
	/// </summary>
	public static class ThrowHelper {
		public static void ThrowIfNull([NotNull] object? arg, [CallerArgumentExpression(nameof(arg))] string? paramName = null) {
			if (arg is null) throw new ArgumentNullException(paramName);
		}
	}
}
