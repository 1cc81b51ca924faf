#pragma warning disable CS0618 // Type or member is obsolete

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.JMA.Map {
    [JsonSerializable(typeof(IReadOnlyCollection<JMASeisStation>))]
    [JsonSerializable(typeof(IReadOnlyDictionary<string, JMASeisArea>))]
    [JsonSerializable(typeof(FeatureCollection<JMAAreaProperties>))]
    [JsonSourceGenerationOptions(Converters = new [] { typeof(PositionConverter) })]
    [System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "9.0.12.11113")]
    public sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver {
        private JsonTypeInfo<double> _Double;
        public JsonTypeInfo<double> Double => _Double ?? (_Double = (JsonTypeInfo<double>)Options.GetTypeInfo(typeof(double)));
        private JsonTypeInfo<double> Create_Double(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<double>(options, out JsonTypeInfo<double> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<double>(options, JsonMetadataServices.DoubleConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private JsonTypeInfo<double?> _NullableDouble;
        public JsonTypeInfo<double?> NullableDouble => _NullableDouble ?? (_NullableDouble = (JsonTypeInfo<double?>)Options.GetTypeInfo(typeof(double?)));
        private JsonTypeInfo<double?> Create_NullableDouble(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<double?>(options, out JsonTypeInfo<double?> jsonTypeInfo))
            {
                JsonConverter<double?> converter = JsonMetadataServices.GetNullableConverter<double>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<double?>(options, converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private JsonTypeInfo<double[]> _DoubleArray;
        public JsonTypeInfo<double[]> DoubleArray => _DoubleArray ?? (_DoubleArray = (JsonTypeInfo<double[]>)Options.GetTypeInfo(typeof(double[])));
        private JsonTypeInfo<double[]> Create_DoubleArray(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<double[]>(options, out JsonTypeInfo<double[]> jsonTypeInfo))
            {
                JsonCollectionInfoValues<double[]> objectInfo = new JsonCollectionInfoValues<double[]>()
                {
                    ObjectCreator = null,
                    SerializeHandler = DoubleArraySerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<double>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void DoubleArraySerializeHandler(Utf8JsonWriter writer, double[] value) {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                writer.WriteNumberValue(value[i]);
            }

            writer.WriteEndArray();
        }
        private JsonTypeInfo<float> _Single;
        public JsonTypeInfo<float> Single => _Single ?? (_Single = (JsonTypeInfo<float>)Options.GetTypeInfo(typeof(float)));
        private JsonTypeInfo<float> Create_Single(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<float>(options, out JsonTypeInfo<float> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<float>(options, JsonMetadataServices.SingleConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private JsonTypeInfo<JMAAreaProperties> _JMAAreaProperties;
        public JsonTypeInfo<JMAAreaProperties> JMAAreaProperties => _JMAAreaProperties ?? (_JMAAreaProperties = (JsonTypeInfo<JMAAreaProperties>)Options.GetTypeInfo(typeof(JMAAreaProperties)));
        private JsonTypeInfo<JMAAreaProperties> Create_JMAAreaProperties(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<JMAAreaProperties>(options, out JsonTypeInfo<JMAAreaProperties> jsonTypeInfo))
            {
                JsonObjectInfoValues<JMAAreaProperties> objectInfo = new JsonObjectInfoValues<JMAAreaProperties>()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new JMAAreaProperties((string)args[0], (string)args[1], (string)args[2]),
                    PropertyMetadataInitializer = _ => JMAAreaPropertiesPropInit(options),
                    ConstructorParameterMetadataInitializer = JMAAreaPropertiesCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(JMAAreaProperties).GetConstructor(InstanceMemberBindingFlags, null, new Type[]{typeof(string), typeof(string), typeof(string)}, null),
                    SerializeHandler = JMAAreaPropertiesSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<JMAAreaProperties>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] JMAAreaPropertiesPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[3];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMAAreaProperties),
                Converter = null,
                Getter = static obj => ((JMAAreaProperties)obj).Code,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Code",
                JsonPropertyName = "code",
                AttributeProviderFactory = static () => typeof(JMAAreaProperties).GetProperty("Code", InstanceMemberBindingFlags, null, typeof(string), Type.EmptyTypes, null),
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMAAreaProperties),
                Converter = null,
                Getter = static obj => ((JMAAreaProperties)obj).Name,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = static () => typeof(JMAAreaProperties).GetProperty("Name", InstanceMemberBindingFlags, null, typeof(string), Type.EmptyTypes, null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            var info2 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMAAreaProperties),
                Converter = null,
                Getter = static obj => ((JMAAreaProperties)obj).NameKana,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "NameKana",
                JsonPropertyName = "namekana",
                AttributeProviderFactory = static () => typeof(JMAAreaProperties).GetProperty("NameKana", InstanceMemberBindingFlags, null, typeof(string), Type.EmptyTypes, null),
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;

            return properties;
        }
        private void JMAAreaPropertiesSerializeHandler(Utf8JsonWriter writer, JMAAreaProperties value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            writer.WriteString(PropName_code, value.Code);
            writer.WriteString(PropName_name, value.Name);
            writer.WriteString(PropName_namekana, value.NameKana);

            writer.WriteEndObject();
        }
        private static JsonParameterInfoValues[] JMAAreaPropertiesCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                Name = "Code",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
            new JsonParameterInfoValues
            {
                Name = "Name",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
            new JsonParameterInfoValues
            {
                Name = "NameKana",
                ParameterType = typeof(string),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            }
        };
        private JsonTypeInfo<JMASeisArea> _JMASeisArea;
        public JsonTypeInfo<JMASeisArea> JMASeisArea => _JMASeisArea ?? (_JMASeisArea = (JsonTypeInfo<JMASeisArea>)Options.GetTypeInfo(typeof(JMASeisArea)));
        private JsonTypeInfo<JMASeisArea> Create_JMASeisArea(JsonSerializerOptions options) {
            if (!TryGetTypeInfoForRuntimeCustomConverter<JMASeisArea>(options, out JsonTypeInfo<JMASeisArea> jsonTypeInfo))
            {
                JsonObjectInfoValues<JMASeisArea> objectInfo = new JsonObjectInfoValues<JMASeisArea>()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new JMASeisArea((string)args[0], (string)args[1], (float)args[2], (float)args[3], (int)args[4]),
                    PropertyMetadataInitializer = _ => JMASeisAreaPropInit(options),
                    ConstructorParameterMetadataInitializer = JMASeisAreaCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(JMASeisArea).GetConstructor(InstanceMemberBindingFlags, null, new Type[]{typeof(string), typeof(string), typeof(float), typeof(float), typeof(int)}, null),
                    SerializeHandler = JMASeisAreaSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<JMASeisArea>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] JMASeisAreaPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[5];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisArea),
                Converter = null,
                Getter = static obj => ((JMASeisArea)obj).Name,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = static () => typeof(JMASeisArea).GetProperty("Name", InstanceMemberBindingFlags, null, typeof(string), Type.EmptyTypes, null),
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisArea),
                Converter = null,
                Getter = static obj => ((JMASeisArea)obj).Furigana,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Furigana",
                JsonPropertyName = "furigana",
                AttributeProviderFactory = static () => typeof(JMASeisArea).GetProperty("Furigana", InstanceMemberBindingFlags, null, typeof(string), Type.EmptyTypes, null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            var info2 = new JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisArea),
                Converter = null,
                Getter = static obj => ((JMASeisArea)obj).Latitude,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Latitude",
                JsonPropertyName = "lat",
                AttributeProviderFactory = static () => typeof(JMASeisArea).GetProperty("Latitude", InstanceMemberBindingFlags, null, typeof(float), Type.EmptyTypes, null),
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo<float>(options, info2);

            var info3 = new JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisArea),
                Converter = null,
                Getter = static obj => ((JMASeisArea)obj).Longitude,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Longitude",
                JsonPropertyName = "lon",
                AttributeProviderFactory = static () => typeof(JMASeisArea).GetProperty("Longitude", InstanceMemberBindingFlags, null, typeof(float), Type.EmptyTypes, null),
            };

            properties[3] = JsonMetadataServices.CreatePropertyInfo<float>(options, info3);

            var info4 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisArea),
                Converter = null,
                Getter = static obj => ((JMASeisArea)obj).StationCount,
                Setter = static (_, _) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "StationCount",
                JsonPropertyName = "count",
                AttributeProviderFactory = static () => typeof(JMASeisArea).GetProperty("StationCount", InstanceMemberBindingFlags, null, typeof(int), Type.EmptyTypes, null),
            };

            properties[4] = JsonMetadataServices.CreatePropertyInfo<int>(options, info4);

            return properties;
        }
        private void JMASeisAreaSerializeHandler(Utf8JsonWriter writer, JMASeisArea value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            writer.WriteString(PropName_name, value.Name);
            writer.WriteString(PropName_furigana, value.Furigana);
            writer.WriteNumber(PropName_lat, value.Latitude);
            writer.WriteNumber(PropName_lon, value.Longitude);
            writer.WriteNumber(PropName_count, value.StationCount);

            writer.WriteEndObject();
        }
        private JsonTypeInfo<JMASeisCodedLocation<int>> _JMASeisCodedLocationInt32;
        private JsonTypeInfo<JMASeisCodedLocation<string>> _JMASeisCodedLocationString;
        private JsonTypeInfo<JMASeisStation> _JMASeisStation;
        private JsonTypeInfo<Feature<JMAAreaProperties>> _FeatureJMAAreaProperties;
        private JsonTypeInfo<Feature<JMAAreaProperties>[]> _FeatureJMAAreaPropertiesArray;
        private JsonTypeInfo<FeatureCollection<JMAAreaProperties>> _FeatureCollectionJMAAreaProperties;
        private JsonTypeInfo<Geometry> _Geometry;
        private JsonTypeInfo<Geometry[]> _GeometryArray;
        private JsonTypeInfo<GeometryCollection> _GeometryCollection;
        private JsonTypeInfo<LineString> _LineString;
        private JsonTypeInfo<MultiLineString> _MultiLineString;
        private JsonTypeInfo<MultiPoint> _MultiPoint;
        private JsonTypeInfo<MultiPolygon> _MultiPolygon;
        private JsonTypeInfo<Point> _Point;
        private JsonTypeInfo<Polygon> _Polygon;
        private JsonTypeInfo<Position> _Position;
        private JsonTypeInfo<Position[]> _PositionArray;
        private JsonTypeInfo<Position[][]> _PositionArrayArray;
        private JsonTypeInfo<Position[][][]> _PositionArrayArrayArray;
        private JsonTypeInfo<IDictionary<string, JsonElement>> _IDictionaryStringJsonElement;
        private JsonTypeInfo<IReadOnlyCollection<JMASeisStation>> _IReadOnlyCollectionJMASeisStation;
        private JsonTypeInfo<IReadOnlyDictionary<string, JMASeisArea>> _IReadOnlyDictionaryStringJMASeisArea;
        private JsonTypeInfo<JsonElement> _JsonElement;
        private JsonTypeInfo<int> _Int32;
        private JsonTypeInfo<string> _String;
        private const BindingFlags InstanceMemberBindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    }
}
