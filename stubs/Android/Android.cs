// Stand-in for the root Android namespace (framework permissions and resource ids) and Android.Runtime
// (the attributes .NET for Android reads), as used by the app.
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }

    /// <summary>Framework resource ids; their English texts are in Android.Content.Res.AppResources.</summary>
    public static class Resource
    {
        public static class String
        {
            public const int Cancel = 0x01040000;
            public const int Ok = 0x0104000a;
            public const int DialogAlertTitle = 0x01040014;
        }

        public static class Id
        {
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
        }
    }
}

namespace Android.Runtime
{
    /// <summary>The Java name of a class: found by reflection (settings map, layout and nav graph class names).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class RegisterAttribute(string name) : Attribute
    {
        public string Name => name;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute;
}

// Namespaces the app imports without using a type from them.
namespace Android.Graphics.Text { internal static class NamespaceAnchor; }
namespace Android.Views.Accessibility { internal static class NamespaceAnchor; }
