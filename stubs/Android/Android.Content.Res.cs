// Stand-in for Android.Content.Res as used by the app: assets and resources read from the folders the app
// copies to its output (Assets/ and Resources/), with resource ids taken from the app's generated id class.
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.Graphics;
using Android.Util;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new();

        /// <summary>Opens Assets/&lt;path&gt;; a missing asset throws Java.IO.IOException as on Android.</summary>
        public Stream Open(string fileName)
        {
            var path = System.IO.Path.Combine(AppResources.AssetsFolder, fileName);
            if (!File.Exists(path)) throw new Java.IO.IOException(fileName);
            return File.OpenRead(path);
        }
    }

    public sealed class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new();

        /// <summary>
        /// These are fixed values here (density 2, 1080×1920 pixels), where Android reports the
        /// real display of the device, and every dp and sp conversion below uses them.
        /// </summary>
        public DisplayMetrics? DisplayMetrics { get; } = new() { Density = 2f, ScaledDensity = 2f, WidthPixels = 1080, HeightPixels = 1920 };
        public Configuration? Configuration { get; } = new();

        public string GetString(int id) => AppResources.Text(AppResources.RawValue(id, "string"));

        public string[] GetStringArray(int id) =>
            [.. AppResources.Value(id, "array").Elements("item").Select(i => AppResources.Text(i.Value))];

        public float GetDimension(int id) => AppResources.Dimension(AppResources.RawValue(id, "dimen"));

        /// <summary>
        /// Here resolveRefs is ignored and only Float is set, by parsing the raw value text as a
        /// number. Android fills the TypedValue's type and data and also accepts values that are
        /// not plain numbers.
        /// </summary>
        public void GetValue(int id, TypedValue outValue, bool resolveRefs) =>
            outValue.Float = float.Parse(AppResources.RawValue(id, null).Trim(), CultureInfo.InvariantCulture);

        /// <summary>
        /// Derives from System.Exception here, not from Java.Lang.RuntimeException as in the
        /// Android binding, so a catch of RuntimeException does not see it.
        /// </summary>
        public sealed class NotFoundException(string message) : Exception(message);
    }

    public sealed class Configuration : Java.Lang.Object
    {
        public float FontScale { get; set; } = 1f;
    }

    public sealed class ColorStateList : Java.Lang.Object
    {
        /// <summary>
        /// The colour is ignored and an empty list comes back, while Android returns a list that
        /// holds that single colour.
        /// </summary>
        public static ColorStateList ValueOf(Color color) => new();
    }

    /// <summary>The values of the styleable's attributes found in an attribute set.</summary>
    public sealed class TypedArray(IAttributeSet? set, int[] attrs) : Java.Lang.Object
    {
        string? Raw(int index) =>
            set is null || index < 0 || index >= attrs.Length || AppResources.Lookup(attrs[index]) is not { } attr ? null
            : set.GetAttributeValue(null, attr.Name);

        public bool GetBoolean(int index, bool defValue) => Raw(index) is { } v ? AppResources.Bool(v) : defValue;

        /// <summary>
        /// Does nothing here, so the array stays usable afterwards. On Android, recycling hands the
        /// array back for reuse and a second call throws.
        /// </summary>
        public void Recycle() { }
    }

    /// <summary>
    /// The app's resources. Ids come from the class _Microsoft.Android.Resource.Designer.ResourceConstant
    /// (one nested class per resource type, one int per resource), found by reflection in the loaded
    /// assemblies; names not in it (view ids only the layouts use) get fresh ids. Values come from
    /// Resources/values/*.xml and files from Resources/&lt;type&gt;/ beside the program.
    /// </summary>
    internal static class AppResources
    {
        const string IdClass = "_Microsoft.Android.Resource.Designer.ResourceConstant";
        static readonly object s_gate = new();
        static Dictionary<int, (string Type, string Name)>? s_byId;
        static Dictionary<(string Type, string Name), int>? s_byName;
        static Dictionary<(string Type, string Name), XElement>? s_values;
        static int s_nextId = 0x7f7f0000;

        internal static string ResourcesFolder => System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static string AssetsFolder => System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");

        static readonly Dictionary<int, (string, string)> s_framework = new() {
            [Android.Resource.String.Ok] = ("string", "ok"),
            [Android.Resource.String.Cancel] = ("string", "cancel"),
            [Android.Resource.String.DialogAlertTitle] = ("string", "dialog_alert_title"),
            [Android.Resource.Id.Content] = ("id", "content"),
            [Android.Resource.Id.Home] = ("id", "home"),
        };
        /// <summary>
        /// Fixed English texts, whereas Android gives these framework strings in the device's
        /// language.
        /// </summary>
        static readonly Dictionary<string, string> s_frameworkStrings = new() {
            ["ok"] = "OK", ["cancel"] = "Cancel", ["dialog_alert_title"] = "Attention",
        };

        static string TypeName(string nested) => nested.ToLowerInvariant() switch {
            "attribute" => "attr", "dimension" => "dimen", "boolean" => "bool", "animation" => "anim", var n => n,
        };

        static void EnsureIds()
        {
            lock (s_gate) {
                if (s_byId != null) return;
                s_byId = new(s_framework);
                s_byName = s_framework.ToDictionary(p => p.Value, p => p.Key);
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(IdClass)).FirstOrDefault(t => t != null);
                foreach (var nested in type?.GetNestedTypes() ?? []) {
                    var kind = TypeName(nested.Name);
                    if (kind == "styleable") continue;
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int))) {
                        var id = (int)f.GetValue(null)!;
                        s_byId[id] = (kind, f.Name);
                        s_byName[(kind, f.Name)] = id;
                    }
                }
            }
        }

        /// <summary>The type and name of a resource id, or null when no resource has it.</summary>
        public static (string Type, string Name)? Lookup(int id)
        {
            EnsureIds();
            lock (s_gate) return s_byId!.TryGetValue(id, out var r) ? r : null;
        }

        public static string Name(int id, string type) =>
            Lookup(id) is { } r && r.Type == type ? r.Name
            : throw new Resources.NotFoundException($"Resource ID #0x{id:x} is not a {type} resource.");

        /// <summary>The id of a named resource; view ids (type "id") unknown to the id class are made up.</summary>
        public static int Id(string type, string name)
        {
            EnsureIds();
            lock (s_gate) {
                if (s_byName!.TryGetValue((type, name), out var id)) return id;
                if (type != "id") throw new Resources.NotFoundException($"No {type} resource named {name}.");
                id = s_nextId++;
                s_byName[(type, name)] = id;
                s_byId![id] = (type, name);
                return id;
            }
        }

        /// <summary>The id in a reference such as "@+id/x", "@id/x" or "@android:id/x".</summary>
        public static int IdFromReference(string reference)
        {
            var (type, name) = SplitReference(reference);
            return Id(type, name);
        }

        static (string Type, string Name) SplitReference(string reference)
        {
            var r = reference.TrimStart('@', '+');
            if (r.StartsWith("android:", StringComparison.Ordinal)) r = r["android:".Length..];
            var slash = r.IndexOf('/');
            return slash < 0 ? ("", r) : (r[..slash], r[(slash + 1)..]);
        }

        static Dictionary<(string Type, string Name), XElement> Values()
        {
            lock (s_gate) {
                if (s_values != null) return s_values;
                s_values = [];
                var folder = System.IO.Path.Combine(ResourcesFolder, "values");
                if (Directory.Exists(folder))
                    foreach (var file in Directory.GetFiles(folder, "*.xml").Order(StringComparer.Ordinal))
                        foreach (var e in XDocument.Load(file).Root!.Elements()) {
                            var type = e.Name.LocalName switch {
                                "string-array" or "integer-array" or "array" => "array",
                                "item" => (string?)e.Attribute("type") ?? "",
                                var n => n,
                            };
                            if ((string?)e.Attribute("name") is { } name) s_values[(type, name)] = e;
                        }
                return s_values;
            }
        }

        public static XElement Value(string type, string name) =>
            Values().TryGetValue((type, name), out var e) ? e : throw new Resources.NotFoundException($"No {type} resource named {name}.");

        public static XElement Value(int id, string type) => Value(type, Name(id, type));

        /// <summary>The raw text of a value resource; with type null any value type is accepted.</summary>
        public static string RawValue(int id, string? type)
        {
            var r = Lookup(id) ?? throw new Resources.NotFoundException($"Resource ID #0x{id:x}");
            if (type != null && r.Type != type) throw new Resources.NotFoundException($"Resource ID #0x{id:x} is not a {type} resource.");
            if (r.Type == "string" && s_frameworkStrings.TryGetValue(r.Name, out var framework) && s_framework.ContainsKey(id)) return framework;
            return Value(r.Type, r.Name).Value;
        }

        /// <summary>Resolves a reference to a value resource ("@string/x", "@dimen/x"), else gives the text itself.</summary>
        public static string Resolve(string raw)
        {
            var t = raw.Trim();
            if (!t.StartsWith('@') || t.StartsWith("@null", StringComparison.Ordinal)) return raw;
            var (type, name) = SplitReference(t);
            if (t.StartsWith("@android:", StringComparison.Ordinal) && type == "string" && s_frameworkStrings.TryGetValue(name, out var f)) return f;
            return Values().TryGetValue((type, name), out var e) ? Resolve(e.Value) : raw;
        }

        /// <summary>The text of a string resource as aapt compiles it: references resolved, escapes
        /// decoded, whitespace collapsed outside double quotes, the quotes removed.</summary>
        public static string Text(string raw)
        {
            raw = Resolve(raw);
            var sb = new StringBuilder();
            bool quoted = false, space = false;
            for (int i = 0; i < raw.Length; i++) {
                char c = raw[i];
                if (c == '"') { quoted = !quoted; continue; }
                if (c == '\\' && i + 1 < raw.Length) {
                    char n = raw[++i];
                    if (n == 'u' && i + 4 < raw.Length && int.TryParse(raw.AsSpan(i + 1, 4), NumberStyles.HexNumber, null, out var u)) {
                        sb.Append((char)u);
                        i += 4;
                    }
                    else sb.Append(n switch { 'n' => '\n', 't' => '\t', _ => n });
                    space = false;
                    continue;
                }
                if (!quoted && char.IsWhiteSpace(c)) { space = true; continue; }
                if (space && sb.Length > 0) sb.Append(' ');
                space = false;
                sb.Append(c);
            }
            return sb.ToString();
        }

        public static bool Bool(string raw) => Resolve(raw).Trim().Equals("true", StringComparison.OrdinalIgnoreCase);

        /// <summary>A dimension in pixels ("16dp", "14sp", "2px", "1in"...), or a plain number.</summary>
        public static float Dimension(string raw)
        {
            var t = Resolve(raw).Trim();
            var m = Resources.Instance.DisplayMetrics!;
            int split = t.Length;
            while (split > 0 && char.IsLetter(t[split - 1])) split--;
            var value = float.Parse(t[..split], CultureInfo.InvariantCulture);
            // pt, in and mm take Density × 160 as the dots per inch (320 with the fixed metrics),
            // where Android uses the display's xdpi. For example, "1in" gives 1 × 2 × 160 = 320
            // here.
            return t[split..] switch {
                "dp" or "dip" => value * m.Density,
                "sp" => value * m.ScaledDensity,
                "pt" => value * m.Density * 160 / 72,
                "in" => value * m.Density * 160,
                "mm" => value * m.Density * 160 / 25.4f,
                _ => value,
            };
        }

        /// <summary>A colour ("#RGB", "#ARGB", "#RRGGBB", "#AARRGGBB", "@color/x", "@android:color/x").</summary>
        public static Color? Color(string raw)
        {
            var t = Resolve(raw).Trim();
            // Only white, black and transparent are known here, and any other framework colour
            // gives null, while Android defines many more.
            if (t.StartsWith("@android:color/", StringComparison.Ordinal))
                return t[15..] switch {
                    "white" => Android.Graphics.Color.White, "black" => Android.Graphics.Color.Black,
                    "transparent" => Android.Graphics.Color.Transparent, _ => null,
                };
            if (!t.StartsWith('#')) return null;
            var hex = t[1..];
            if (hex.Length is 3 or 4) hex = string.Concat(hex.Select(c => $"{c}{c}"));
            if (hex.Length == 6) hex = "ff" + hex;
            return uint.TryParse(hex, NumberStyles.HexNumber, null, out var argb) ? new Color(unchecked((int)argb)) : null;
        }

        /// <summary>The file of a file resource, e.g. ("layout", "overview") → Resources/layout/overview.xml;
        /// folders with qualifiers (drawable-hdpi, mipmap-anydpi) are searched after the plain one.</summary>
        public static string? File(string type, string name)
        {
            if (!Directory.Exists(ResourcesFolder)) return null;
            foreach (var dir in Directory.GetDirectories(ResourcesFolder)
                .Where(d => System.IO.Path.GetFileName(d) == type || System.IO.Path.GetFileName(d).StartsWith(type + "-", StringComparison.Ordinal))
                .OrderBy(d => d.Length).ThenBy(d => d, StringComparer.Ordinal))
                foreach (var f in Directory.GetFiles(dir, name + ".*"))
                    if (System.IO.Path.GetFileNameWithoutExtension(f) == name || f.EndsWith(".9.png", StringComparison.Ordinal)) return f;
            return null;
        }

        public static XDocument Xml(string type, string name) =>
            File(type, name) is { } f ? XDocument.Load(f) : throw new Resources.NotFoundException($"No {type} resource named {name}.");

        public static XDocument Xml(int id, string type) => Xml(type, Name(id, type));
    }
}
