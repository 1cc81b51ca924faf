/*
 * Supplies System.Text.Json metadata for the GeoNet quake, quake-history and strong-motion records
 * and for the GeoJSON types they contain. A static constructor builds a default option set that
 * registers PositionConverter, creates the shared Default context, and encodes each JSON property
 * name once. Lookups arrive through GetTypeInfo, which goes through Options. The resolver entry
 * point matches the exact requested type to a per-type factory and returns null for any other
 * type. The factories first look for a converter registered in the options, expanding converter
 * factories, and fall back to the built-in converter only when none is found.
 */
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.GeoNet {
    internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver {
        /// <summary>
        /// Runs once before the type is first used. The order of its steps matters, because
        /// constructing Default reads s_defaultOptions.
        /// </summary>
        static SerializerContext() {
            JsonSerializerOptions options = new() {
                Converters = {
                    new PositionConverter(),
                },
            };
            // Must be assigned before Default is constructed. The initializer of
            // GeneratedSerializerOptions reads this field during construction, so reversing the
            // two lines would leave Default with null generated options.
            s_defaultOptions = options;
            // Default gets a copy of the options, which keeps s_defaultOptions itself unattached
            // to any context instance.
            Default = new SerializerContext(new JsonSerializerOptions(s_defaultOptions));
            // Encodes and escapes each JSON name once, so writers can emit names without escaping
            // them again. Names are case-sensitive, so "latitude" and "Latitude" are two separate
            // entries.
            PropName_publicID = JsonEncodedText.Encode("publicID");
            PropName_time = JsonEncodedText.Encode("time");
            PropName_depth = JsonEncodedText.Encode("depth");
            PropName_magnitude = JsonEncodedText.Encode("magnitude");
            PropName_mmi = JsonEncodedText.Encode("mmi");
            PropName_locality = JsonEncodedText.Encode("locality");
            PropName_quality = JsonEncodedText.Encode("quality");
            PropName_modificationTime = JsonEncodedText.Encode("modificationTime");
            PropName_author = JsonEncodedText.Encode("author");
            PropName_description = JsonEncodedText.Encode("description");
            PropName_event_id = JsonEncodedText.Encode("event_id");
            PropName_latitude = JsonEncodedText.Encode("latitude");
            PropName_longitude = JsonEncodedText.Encode("longitude");
            PropName_mag_type = JsonEncodedText.Encode("mag_type");
            PropName_version = JsonEncodedText.Encode("version");
            PropName_distance = JsonEncodedText.Encode("distance");
            PropName_location = JsonEncodedText.Encode("location");
            PropName_name = JsonEncodedText.Encode("name");
            PropName_network = JsonEncodedText.Encode("network");
            PropName_pga_h = JsonEncodedText.Encode("pga_h");
            PropName_pga_v = JsonEncodedText.Encode("pga_v");
            PropName_pgv_h = JsonEncodedText.Encode("pgv_h");
            PropName_pgv_v = JsonEncodedText.Encode("pgv_v");
            PropName_station = JsonEncodedText.Encode("station");
            PropName_Longitude = JsonEncodedText.Encode("Longitude");
            PropName_Latitude = JsonEncodedText.Encode("Latitude");
            PropName_Altitude = JsonEncodedText.Encode("Altitude");
        }
        public static SerializerContext Default { get; }
        /// <summary>
        /// Every instance reports the same static option set, whatever options were passed to its
        /// constructor.
        /// </summary>
        protected override JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;
        public SerializerContext(JsonSerializerOptions options) : base(options) { }
        /// <summary>
        /// Returns true only when a converter in the options claims the type. That converter is
        /// then wrapped as value metadata, so a registered converter overrides the built-in one. On
        /// false, jsonTypeInfo is null and the caller must supply its own.
        /// </summary>
        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo) {
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null) {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }
            jsonTypeInfo = null;
            return false;
        }
        private static JsonConverter GetRuntimeConverterForType(Type type, JsonSerializerOptions options) {
            // Scans in registration order and returns the first converter whose CanConvert accepts
            // the type, so earlier converters take priority. Null entries are skipped.
            for (int i = 0; i < options.Converters.Count; i++) {
                JsonConverter? converter = options.Converters[i];
                if (converter != null && converter.CanConvert(type)) {
                    // Passes isValidated as false because CanConvert was checked on the line
                    // above.
                    return ExpandConverter(type, converter, options, false);
                }
            }
            return null;
        }
        /// <summary>
        /// Turns a converter factory into the concrete converter for the given type. A plain
        /// converter is returned unchanged.
        /// </summary>
        private static JsonConverter ExpandConverter(Type type, JsonConverter converter, JsonSerializerOptions options, bool isValidated = true) {
            // Validation is skipped only when the caller has already checked CanConvert.
            if (isValidated && !converter.CanConvert(type)) {
                throw new InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }
            if (converter is JsonConverterFactory jsonConverterFactory) {
                converter = jsonConverterFactory.CreateConverter(type, options);
                // A factory must yield a real converter. A null result, or another factory, cannot
                // be used to read or write the type, so either one throws.
                if (converter == null || converter is JsonConverterFactory) {
                    throw new InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", jsonConverterFactory.GetType()));
                }
            }
            return converter;
        }
        public override JsonTypeInfo GetTypeInfo(Type type) {
            // When no metadata is available, TryGetTypeInfo leaves typeInfo null, so this method
            // can return null.
            Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
            return typeInfo;
        }
        /// <summary>
        /// Types are matched by exact equality, so base and derived types do not substitute for one
        /// another, and the order of the checks has no effect. Array types are listed separately
        /// from their element types. For example, Position, Position[], Position[][] and
        /// Position[][][] each have their own factory.
        /// </summary>
        JsonTypeInfo? IJsonTypeInfoResolver.GetTypeInfo(Type type, JsonSerializerOptions options) {
            if (type == typeof(double))
                return Create_Double(options);
            if (type == typeof(double?))
                return Create_NullableDouble(options);
            if (type == typeof(double[]))
                return Create_DoubleArray(options);
            if (type == typeof(float))
                return Create_Single(options);
            if (type == typeof(GeoNetQuake))
                return Create_GeoNetQuake(options);
            if (type == typeof(GeoNetQuakeHistory))
                return Create_GeoNetQuakeHistory(options);
            if (type == typeof(GeoNetStrong))
                return Create_GeoNetStrong(options);
            if (type == typeof(GeoNetStrongMetadata))
                return Create_GeoNetStrongMetadata(options);
            if (type == typeof(GeoNetStrongStation))
                return Create_GeoNetStrongStation(options);
            if (type == typeof(Feature<GeoNetQuake>))
                return Create_FeatureGeoNetQuake(options);
            if (type == typeof(Feature<GeoNetQuake>[]))
                return Create_FeatureGeoNetQuakeArray(options);
            if (type == typeof(Feature<GeoNetQuakeHistory>))
                return Create_FeatureGeoNetQuakeHistory(options);
            if (type == typeof(Feature<GeoNetQuakeHistory>[]))
                return Create_FeatureGeoNetQuakeHistoryArray(options);
            if (type == typeof(Feature<GeoNetStrongStation>))
                return Create_FeatureGeoNetStrongStation(options);
            if (type == typeof(Feature<GeoNetStrongStation>[]))
                return Create_FeatureGeoNetStrongStationArray(options);
            if (type == typeof(FeatureCollection<GeoNetQuake>))
                return Create_FeatureCollectionGeoNetQuake(options);
            if (type == typeof(FeatureCollection<GeoNetQuakeHistory>))
                return Create_FeatureCollectionGeoNetQuakeHistory(options);
            if (type == typeof(Geometry))
                return Create_Geometry(options);
            if (type == typeof(Geometry[]))
                return Create_GeometryArray(options);
            if (type == typeof(GeometryCollection))
                return Create_GeometryCollection(options);
            if (type == typeof(LineString))
                return Create_LineString(options);
            if (type == typeof(MultiLineString))
                return Create_MultiLineString(options);
            if (type == typeof(MultiPoint))
                return Create_MultiPoint(options);
            if (type == typeof(MultiPolygon))
                return Create_MultiPolygon(options);
            if (type == typeof(Point))
                return Create_Point(options);
            if (type == typeof(Polygon))
                return Create_Polygon(options);
            if (type == typeof(Position))
                return Create_Position(options);
            if (type == typeof(Position[]))
                return Create_PositionArray(options);
            if (type == typeof(Position[][]))
                return Create_PositionArrayArray(options);
            if (type == typeof(Position[][][]))
                return Create_PositionArrayArrayArray(options);
            if (type == typeof(IDictionary<string, JsonElement>))
                return Create_IDictionaryStringJsonElement(options);
            if (type == typeof(DateTimeOffset))
                return Create_DateTimeOffset(options);
            if (type == typeof(JsonElement))
                return Create_JsonElement(options);
            if (type == typeof(int))
                return Create_Int32(options);
            if (type == typeof(string))
                return Create_String(options);
            // Returning null for an unlisted type lets a caller or a resolver chain look for that
            // type's metadata elsewhere.
            return null;
        }
        /// <summary>
        /// A caller-registered string converter takes precedence. If the options hold none, the
        /// built-in StringConverter is used.
        /// </summary>
        private JsonTypeInfo<string> Create_String(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo)) {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, JsonMetadataServices.StringConverter);
            }
            // Marks the metadata as produced by this context instance.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
