// Stand-in for the Java types (java.lang, java.util, java.io) that the app uses through .NET for Android.
namespace Java.Lang
{
    /// <summary>Root of every Java peer: disposable, and convertible to string when it wraps one.</summary>
    public class Object : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        public static explicit operator string?(Object? value) => value?.ToString();
    }

    public interface ICharSequence
    {
        string ToString();
    }

    public sealed class String(string? value) : Object, ICharSequence
    {
        public override string ToString() => value ?? "";
    }

    public sealed class Boolean(bool value) : Object
    {
        public bool BooleanValue() => value;
        public static Boolean ValueOf(bool value) => new(value);
        public override string ToString() => value ? "true" : "false";
    }

    public sealed class Integer(int value) : Object
    {
        public int IntValue() => value;
        public static Integer ValueOf(int value) => new(value);
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Java.Util
{
    /// <summary>A language tag such as "ja-JP".</summary>
    public sealed class Locale(string tag) : Java.Lang.Object
    {
        public static Locale ForLanguageTag(string tag) => new(tag);
        public string ToLanguageTag() => string.IsNullOrEmpty(tag) ? "und" : tag;
        public override string ToString() => tag;
    }
}

namespace Java.IO
{
    public sealed class File(string path) : Java.Lang.Object
    {
        public string Path => path;
    }

    public class IOException(string? message) : System.Exception(message);
}
