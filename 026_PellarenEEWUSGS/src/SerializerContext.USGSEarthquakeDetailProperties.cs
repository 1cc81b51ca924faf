/*
 * Describes to System.Text.Json how each property of USGSEarthquakeDetail maps to JSON, for a
 * serializer context that also covers earthquake lists, detail features and contours and registers
 * two custom converters. The single method fills a 26-slot array. Slot 0 holds the detail's own
 * Products map, and slots 1 to 25 hold members read through a cast to USGSEarthquake. Each entry
 * pairs a C# property name with a short JSON key and has a typed getter and a setter that always
 * throws. Most reference-typed entries are then marked non-nullable. Every call builds a new array
 * from the options it is given, and nothing is cached here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.USGS.Model;
namespace Pellaren.EEW.USGS
{
    [JsonSerializable(typeof(USGSEarthquakes))]
    [JsonSerializable(typeof(Feature<USGSEarthquakeDetail>))]
    [JsonSerializable(typeof(USGSContours))]
    [JsonSourceGenerationOptions(Converters = new[]
    {
        typeof(PositionConverter),
        typeof(MalformedDoubleArrayJsonConverter),
    })]
    internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        // Each property is built in two steps. A JsonPropertyInfoValues<T> literal records the
        // name, JSON key, getter, setter and attribute lookup. CreatePropertyInfo<T> then binds
        // that literal to the supplied options, which supply the converter for T because every
        // entry leaves Converter at default. The array slots are filled in a fixed order, 0
        // through 25, and the returned array lists the properties in that order.
        private static JsonPropertyInfo[] USGSEarthquakeDetailPropInit(JsonSerializerOptions options)
        {
            // The length must match the highest slot written below plus one. Adding a property as
            // slot 26 without growing this to 27 throws IndexOutOfRangeException. Growing it
            // without filling the new slot leaves a null entry in the returned array.
            JsonPropertyInfo[] properties = new JsonPropertyInfo[26];
            // This is the only entry whose DeclaringType and getter cast use USGSEarthquakeDetail.
            // It maps the JSON key "products" to a read-only dictionary from string keys to
            // collections of products. For example, an object {"origin": [p1, p2]} yields one key
            // holding a two-item collection.
            JsonPropertyInfoValues<IReadOnlyDictionary<string, IReadOnlyCollection<USGSEarthquakeProduct>>> info0 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquakeDetail),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquakeDetail)obj).Products,
                Setter = static (obj, value) =>
                {
                    // Every entry carries a setter like this one. Reading the property for output
                    // works through the getter, but anything that tries to assign the value
                    // through this metadata fails with this exception instead of skipping the
                    // value.
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Products",
                JsonPropertyName = "products",
                AttributeProviderFactory = static () => typeof(USGSEarthquakeDetail).GetProperty("Products", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(IReadOnlyDictionary<string, IReadOnlyCollection<USGSEarthquakeProduct>>), Array.Empty<Type>(), modifiers: null),
            };
            // Binding to the options happens here. With Converter left at default, the serializer
            // resolves the dictionary's converter from the options by type. A context-level
            // converter applies here only if it handles this type.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<IReadOnlyDictionary<string, IReadOnlyCollection<USGSEarthquakeProduct>>>(options, info0);
            // With IsGetNullable false, the getter is declared never to return null. When the
            // options enable nullable-annotation checking, writing a detail whose Products is null
            // is rejected. With that checking off, these two flags change nothing.
            properties[0].IsGetNullable = false;
            // IsSetNullable false is the reading-side counterpart. Under nullable-annotation
            // checking, a JSON "products": null is refused rather than stored.
            properties[0].IsSetNullable = false;
            // From here on, DeclaringType and the getter cast use USGSEarthquake, so reading these
            // slots from a detail object only works if that object is also a USGSEarthquake;
            // otherwise the cast throws InvalidCastException. Magnitude is a float?, so a missing
            // "mag" key leaves null, while "mag": 4.5 becomes 4.5f.
            JsonPropertyInfoValues<float?> info1 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Magnitude,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Magnitude",
                JsonPropertyName = "mag",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Magnitude", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(float?), Array.Empty<Type>(), modifiers: null),
            };
            // NumberHandling left at default defers to the options. Under the strict default, a
            // quoted "4.5" for a float? field fails instead of being parsed. The nullability flags
            // are not set here, because a nullable value type already carries its own null.
            properties[1] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info1);
            // The attribute-provider lambda in each entry finds the C# property by name and exact
            // type through reflection, and only when attributes are asked for. If a property is
            // renamed or retyped without updating both arguments, GetProperty returns null and no
            // attributes are found.
            JsonPropertyInfoValues<string> info2 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Place,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Place",
                JsonPropertyName = "place",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Place", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            // Place, like most string entries, is flagged non-nullable on both get and set just
            // below.
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;
            // Timestamp is a plain long, so it cannot hold null. A JSON "time": null fails to read
            // instead of yielding a default. For example, "time": 12345 becomes 12345L, and a
            // fractional value such as 1.5 is rejected by the long converter.
            JsonPropertyInfoValues<long> info3 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Timestamp,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Timestamp",
                JsonPropertyName = "time",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Timestamp", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(long), Array.Empty<Type>(), modifiers: null),
            };
            // Non-nullable value-type entries get no flag assignments, because null is already
            // impossible for them.
            properties[3] = JsonMetadataServices.CreatePropertyInfo<long>(options, info3);
            // UpdatedTimestamp follows the same long rules under the key "updated". An absent key
            // leaves the property at whatever value the object already holds.
            JsonPropertyInfoValues<long> info4 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).UpdatedTimestamp,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "UpdatedTimestamp",
                JsonPropertyName = "updated",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("UpdatedTimestamp", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(long), Array.Empty<Type>(), modifiers: null),
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo<long>(options, info4);
            // TimeZoneOffset uses the key "tz" and is an int?. Both "tz": null and a missing key
            // leave null, while "tz": -300 becomes -300.
            JsonPropertyInfoValues<int?> info5 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).TimeZoneOffset,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "TimeZoneOffset",
                JsonPropertyName = "tz",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("TimeZoneOffset", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(int?), Array.Empty<Type>(), modifiers: null),
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo<int?>(options, info5);
            // Url is read from a JSON string by the options' Uri converter. The entry is then
            // marked non-nullable, so a null Url is rejected only when nullable-annotation
            // checking is on.
            JsonPropertyInfoValues<Uri> info6 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Url,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Url",
                JsonPropertyName = "url",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Url", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(Uri), Array.Empty<Type>(), modifiers: null),
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo<Uri>(options, info6);
            properties[6].IsGetNullable = false;
            properties[6].IsSetNullable = false;
            // FeltReportCount uses the key "felt". Being an int?, it tolerates null, but a
            // fractional value such as 2.5 is rejected.
            JsonPropertyInfoValues<int?> info7 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).FeltReportCount,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "FeltReportCount",
                JsonPropertyName = "felt",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("FeltReportCount", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(int?), Array.Empty<Type>(), modifiers: null),
            };
            properties[7] = JsonMetadataServices.CreatePropertyInfo<int?>(options, info7);
            // ComputedMaxDYFIIntensity maps the short key "cdi" to a float?. The getter casts
            // through USGSEarthquake like the other base members.
            JsonPropertyInfoValues<float?> info8 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).ComputedMaxDYFIIntensity,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ComputedMaxDYFIIntensity",
                JsonPropertyName = "cdi",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("ComputedMaxDYFIIntensity", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(float?), Array.Empty<Type>(), modifiers: null),
            };
            properties[8] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info8);
            // MaxEstInstMMI maps "mmi" to a float?. A value such as 0.1 is stored as the nearest
            // float, not exactly.
            JsonPropertyInfoValues<float?> info9 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).MaxEstInstMMI,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MaxEstInstMMI",
                JsonPropertyName = "mmi",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("MaxEstInstMMI", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(float?), Array.Empty<Type>(), modifiers: null),
            };
            properties[9] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info9);
            // AlertLevel is the one string entry whose CreatePropertyInfo call is not followed by
            // the two nullability flags. A null alert therefore passes even when
            // nullable-annotation checking is enabled.
            JsonPropertyInfoValues<string> info10 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).AlertLevel,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "AlertLevel",
                JsonPropertyName = "alert",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("AlertLevel", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            // No IsGetNullable or IsSetNullable assignments follow this slot. That distinguishes
            // AlertLevel from the other string slots such as 11, 14 and 15.
            properties[10] = JsonMetadataServices.CreatePropertyInfo<string>(options, info10);
            // Status maps "status" to a string and is marked non-nullable after creation.
            JsonPropertyInfoValues<string> info11 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Status,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Status",
                JsonPropertyName = "status",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Status", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[11] = JsonMetadataServices.CreatePropertyInfo<string>(options, info11);
            properties[11].IsGetNullable = false;
            properties[11].IsSetNullable = false;
            // TsunamiFlag is a non-nullable int under the key "tsunami". A numeric 1 reads as 1,
            // while a JSON true or null fails, because the int converter accepts only numbers.
            JsonPropertyInfoValues<int> info12 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).TsunamiFlag,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "TsunamiFlag",
                JsonPropertyName = "tsunami",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("TsunamiFlag", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(int), Array.Empty<Type>(), modifiers: null),
            };
            properties[12] = JsonMetadataServices.CreatePropertyInfo<int>(options, info12);
            // Significance maps "sig" to an int. Like TsunamiFlag, it has no flags and rejects
            // null.
            JsonPropertyInfoValues<int> info13 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Significance,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Significance",
                JsonPropertyName = "sig",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Significance", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(int), Array.Empty<Type>(), modifiers: null),
            };
            properties[13] = JsonMetadataServices.CreatePropertyInfo<int>(options, info13);
            // Network maps "net" to a string and is marked non-nullable below.
            JsonPropertyInfoValues<string> info14 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Network,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Network",
                JsonPropertyName = "net",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Network", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[14] = JsonMetadataServices.CreatePropertyInfo<string>(options, info14);
            properties[14].IsGetNullable = false;
            properties[14].IsSetNullable = false;
            // Code maps "code" to a non-nullable string, flagged in the two lines after creation.
            JsonPropertyInfoValues<string> info15 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Code,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Code",
                JsonPropertyName = "code",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Code", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[15] = JsonMetadataServices.CreatePropertyInfo<string>(options, info15);
            properties[15].IsGetNullable = false;
            properties[15].IsSetNullable = false;
            // IDs is a single string, not a collection. Whatever separators the JSON "ids" value
            // contains are kept inside that one string and are not split.
            JsonPropertyInfoValues<string> info16 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).IDs,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IDs",
                JsonPropertyName = "ids",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("IDs", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[16] = JsonMetadataServices.CreatePropertyInfo<string>(options, info16);
            properties[16].IsGetNullable = false;
            properties[16].IsSetNullable = false;
            // Sources is likewise one string under "sources", with no splitting, and is flagged
            // non-nullable.
            JsonPropertyInfoValues<string> info17 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Sources,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Sources",
                JsonPropertyName = "sources",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Sources", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[17] = JsonMetadataServices.CreatePropertyInfo<string>(options, info17);
            properties[17].IsGetNullable = false;
            properties[17].IsSetNullable = false;
            // ProductTypes reads the key "types" as one string. It is separate from the structured
            // Products dictionary in slot 0, which comes from the key "products".
            JsonPropertyInfoValues<string> info18 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).ProductTypes,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ProductTypes",
                JsonPropertyName = "types",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("ProductTypes", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[18] = JsonMetadataServices.CreatePropertyInfo<string>(options, info18);
            properties[18].IsGetNullable = false;
            properties[18].IsSetNullable = false;
            // StationCount maps "nst" to an int?. A missing or null value stays null rather than
            // becoming zero.
            JsonPropertyInfoValues<int?> info19 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).StationCount,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "StationCount",
                JsonPropertyName = "nst",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("StationCount", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(int?), Array.Empty<Type>(), modifiers: null),
            };
            properties[19] = JsonMetadataServices.CreatePropertyInfo<int?>(options, info19);
            // MinDistance maps "dmin" to a float?. It follows the same number-handling rules as
            // Magnitude in slot 1.
            JsonPropertyInfoValues<float?> info20 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).MinDistance,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MinDistance",
                JsonPropertyName = "dmin",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("MinDistance", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(float?), Array.Empty<Type>(), modifiers: null),
            };
            properties[20] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info20);
            // TravelTimeResidual maps "rms" to a float?. It has no nullability flags, because the
            // type already allows null.
            JsonPropertyInfoValues<float?> info21 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).TravelTimeResidual,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "TravelTimeResidual",
                JsonPropertyName = "rms",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("TravelTimeResidual", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(float?), Array.Empty<Type>(), modifiers: null),
            };
            properties[21] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info21);
            // MaxAzimuthalGap maps "gap" to a float?. A quoted number fails under strict number
            // handling.
            JsonPropertyInfoValues<float?> info22 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).MaxAzimuthalGap,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MaxAzimuthalGap",
                JsonPropertyName = "gap",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("MaxAzimuthalGap", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(float?), Array.Empty<Type>(), modifiers: null),
            };
            properties[22] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info22);
            // MagnitudeType maps "magType" to a string. The JSON key differs from the C# name in
            // case and length, so the explicit JsonPropertyName is what links them.
            JsonPropertyInfoValues<string> info23 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).MagnitudeType,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MagnitudeType",
                JsonPropertyName = "magType",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("MagnitudeType", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[23] = JsonMetadataServices.CreatePropertyInfo<string>(options, info23);
            properties[23].IsGetNullable = false;
            properties[23].IsSetNullable = false;
            // The reflection lookup for Type passes the name "Type" and typeof(string). Both
            // arguments must still match the property if either is changed.
            JsonPropertyInfoValues<string> info24 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Type,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Type",
                JsonPropertyName = "type",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Type", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            properties[24] = JsonMetadataServices.CreatePropertyInfo<string>(options, info24);
            properties[24].IsGetNullable = false;
            properties[24].IsSetNullable = false;
            // Title is the last slot, index 25. This is why the array is sized 26.
            JsonPropertyInfoValues<string> info25 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(USGSEarthquake),
                Converter = default,
                Getter = static (obj) => ((USGSEarthquake)obj).Title,
                Setter = static (obj, value) =>
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Title",
                JsonPropertyName = "title",
                AttributeProviderFactory = static () => typeof(USGSEarthquake).GetProperty("Title", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            // Like the other flagged strings, Title is bound and then marked non-nullable for both
            // directions.
            properties[25] = JsonMetadataServices.CreatePropertyInfo<string>(options, info25);
            properties[25].IsGetNullable = false;
            properties[25].IsSetNullable = false;
            // The array is newly allocated on each call. Callers get independent metadata, and
            // changes to one returned array do not affect later calls.
            return properties;
        }
    }
}
