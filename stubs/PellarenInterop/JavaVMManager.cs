// Stand-in for the JNI bridge of the maker's library Pellaren.Interop.Java: at start the app
// registers the invoker that reaches the Java VM through .NET for Android (Xamarin). Off Android
// there is no VM; the manager keeps the invoker it is given and nothing calls through it.
namespace Pellaren.Interop.Java {
	public static class JavaVMManager {
		private static Xamarin.JniInvoke? s_invoke;

		public static void Register(Xamarin.JniInvoke invoke) => s_invoke = invoke;
	}
}

namespace Pellaren.Interop.Java.Xamarin {
	public sealed class JniInvoke {
		public static JniInvoke Instance { get; } = new();

		private JniInvoke() { }
	}
}
