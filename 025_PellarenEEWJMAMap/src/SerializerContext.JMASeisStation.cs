/*
 * Supplies System.Text.Json source-generated metadata for JMASeisStation and for GeoJSON features
 * that carry JMAAreaProperties. JMASeisStationPropInit describes eleven properties. The mapped
 * properties reject setters, so JMASeisStationCtorParamInit lists the nine constructor arguments
 * that deserialization fills instead. JMASeisStationSerializeHandler writes a station straight to
 * a Utf8JsonWriter, key by key, without going through that metadata. The feature type info is
 * cached in a field after its first lookup through Options, and the info built by
 * Create_FeatureJMAAreaProperties names this context as its originating resolver.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
namespace Pellaren.EEW.JMA.Map
{
    public sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the property table in a fixed order. Indices 0 to 7 are declared on
        /// JMASeisStation, and indices 8 to 10 declare JMASeisCodedLocation&lt;string&gt; as their
        /// type. The JsonPropertyName values (pref, area, city, lat, lon, affi, code, name,
        /// furigana) are the keys the reader matches. Latitude and Longitude set no
        /// JsonPropertyName, so they keep their CLR names. The same options instance is passed to
        /// every CreatePropertyInfo call, so each property resolves its converter from those
        /// options.
        /// </summary>
        private static JsonPropertyInfo[] JMASeisStationPropInit(JsonSerializerOptions options)
        {
            // The size is fixed at eleven. Adding a property means growing this array and filling
            // the new slot; writing to index 11 without resizing throws IndexOutOfRangeException.
            var properties = new JsonPropertyInfo[11];

            // Prefecture uses the coded location with an int type argument, while Area and City
            // use string. The generic argument must equal the property's real type, because the
            // AttributeProviderFactory lookup passes it as the required return type and
            // GetProperty returns null when it differs.
            var info0Values = new JsonPropertyInfoValues<JMASeisCodedLocation<int>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).Prefecture,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Prefecture",
                JsonPropertyName = "pref",
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("Prefecture", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMASeisCodedLocation<int>), global::System.Array.Empty<global::System.Type>(), null),
            };
            // The setter above always throws, so deserialization never assigns Prefecture
            // directly. Its value reaches the object through the constructor parameter named
            // Prefecture at position 0.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<JMASeisCodedLocation<int>>(options, info0Values);
            // Both directions are marked non-nullable. When the options enforce nullable
            // annotations, a JSON null under pref is rejected instead of being passed on.
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;

            var info1Values = new JsonPropertyInfoValues<JMASeisCodedLocation<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).Area,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Area",
                JsonPropertyName = "area",
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("Area", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMASeisCodedLocation<string>), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Area and City share the JMASeisCodedLocation<string> type, so one generic
            // instantiation and one serialize handler serve both of them.
            properties[1] = JsonMetadataServices.CreatePropertyInfo<JMASeisCodedLocation<string>>(options, info1Values);
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            var info2Values = new JsonPropertyInfoValues<JMASeisCodedLocation<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).City,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "City",
                JsonPropertyName = "city",
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("City", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMASeisCodedLocation<string>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<JMASeisCodedLocation<string>>(options, info2Values);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;

            // The latitude arrives as a JsonElement, so whatever JSON token the source holds is
            // kept unparsed. No nullability flags follow because JsonElement is a struct.
            var info3Values = new JsonPropertyInfoValues<JsonElement>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).RawLatitude,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "RawLatitude",
                JsonPropertyName = "lat",
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("RawLatitude", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JsonElement), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo<JsonElement>(options, info3Values);

            // Same handling as RawLatitude: the raw token under lon is kept as a JsonElement and
            // fills constructor position 7.
            var info4Values = new JsonPropertyInfoValues<JsonElement>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).RawLongitude,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "RawLongitude",
                JsonPropertyName = "lon",
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("RawLongitude", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JsonElement), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo<JsonElement>(options, info4Values);

            // Affiliation is a plain string read and written under the short key affi. It fills
            // constructor position 8 on deserialization.
            var info5Values = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).Affiliation,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Affiliation",
                JsonPropertyName = "affi",
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("Affiliation", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info5Values);
            properties[5].IsGetNullable = false;
            properties[5].IsSetNullable = false;

            // Latitude has a null Setter and no constructor parameter, so it is written under its
            // CLR name but is never read back. By default, an incoming Latitude key is skipped
            // rather than stored.
            var info6Values = new JsonPropertyInfoValues<global::System.Single>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).Latitude,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Latitude",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("Latitude", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Single), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo<global::System.Single>(options, info6Values);

            // Longitude mirrors Latitude: a float that is written out only, under its CLR name,
            // with nothing on the reading side.
            var info7Values = new JsonPropertyInfoValues<global::System.Single>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisStation),
                Converter = null,
                Getter = static obj => ((JMASeisStation)obj).Longitude,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Longitude",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(JMASeisStation).GetProperty("Longitude", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Single), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[7] = JsonMetadataServices.CreatePropertyInfo<global::System.Single>(options, info7Values);

            // From here on, the declaring type is JMASeisCodedLocation<string>, and the getter
            // casts the station instance to that type. That cast only succeeds because a
            // JMASeisStation is assignable to it.
            var info8Values = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisCodedLocation<string>),
                Converter = null,
                Getter = static obj => ((JMASeisCodedLocation<string>)obj).Code,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Code",
                JsonPropertyName = "code",
                AttributeProviderFactory = static () => typeof(JMASeisCodedLocation<string>).GetProperty("Code", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Unlike Name and Furigana below, Code leaves IsGetNullable and IsSetNullable at their
            // defaults, while its constructor parameter is still listed with IsNullable false.
            properties[8] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info8Values);

            var info9Values = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisCodedLocation<string>),
                Converter = null,
                Getter = static obj => ((JMASeisCodedLocation<string>)obj).Name,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = static () => typeof(JMASeisCodedLocation<string>).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Name is marked non-nullable in both directions, so with annotation enforcement on, a
            // null name is refused on read.
            properties[9] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info9Values);
            properties[9].IsGetNullable = false;
            properties[9].IsSetNullable = false;

            var info10Values = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(JMASeisCodedLocation<string>),
                Converter = null,
                Getter = static obj => ((JMASeisCodedLocation<string>)obj).Furigana,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Furigana",
                JsonPropertyName = "furigana",
                AttributeProviderFactory = static () => typeof(JMASeisCodedLocation<string>).GetProperty("Furigana", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[10] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info10Values);
            properties[10].IsGetNullable = false;
            properties[10].IsSetNullable = false;

            // The array order sets the property order for metadata-driven serialization. The
            // fast-path handler below writes in the same order, so keep both in step when editing
            // either.
            return properties;
        }

        /// <summary>
        /// Writes one station as a JSON object without reading the property table, using the
        /// PropName_ fields for keys. Each property added to the table needs a matching pair of
        /// write calls here too.
        /// </summary>
        private void JMASeisStationSerializeHandler(Utf8JsonWriter writer, JMASeisStation value)
        {
            // A null station becomes a JSON null literal rather than an empty object, so the
            // surrounding array or object stays well formed.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WritePropertyName(PropName_pref);
            // Nested coded locations are delegated to their own handlers. Prefecture goes through
            // the Int32 variant because its type argument is int, while Area and City use the
            // String variant.
            JMASeisCodedLocationInt32SerializeHandler(writer, value.Prefecture);
            writer.WritePropertyName(PropName_area);
            JMASeisCodedLocationStringSerializeHandler(writer, value.Area);
            writer.WritePropertyName(PropName_city);
            JMASeisCodedLocationStringSerializeHandler(writer, value.City);
            writer.WritePropertyName(PropName_lat);
            // JsonElement here is this context's type info property for JsonElement, not the
            // struct type. The raw element is therefore copied out through the serializer as
            // whatever token it holds.
            global::System.Text.Json.JsonSerializer.Serialize(writer, value.RawLatitude, JsonElement);
            writer.WritePropertyName(PropName_lon);
            global::System.Text.Json.JsonSerializer.Serialize(writer, value.RawLongitude, JsonElement);
            writer.WritePropertyName(PropName_affi);
            // WriteStringValue writes JSON null for a null string, so a missing affiliation gives
            // "affi":null rather than dropping the key.
            writer.WriteStringValue(value.Affiliation);
            writer.WritePropertyName(PropName_Latitude);
            // The float is written as a JSON number. By default the writer refuses NaN and
            // infinity, so a non-finite latitude makes this call throw ArgumentException.
            writer.WriteNumberValue(value.Latitude);
            writer.WritePropertyName(PropName_Longitude);
            writer.WriteNumberValue(value.Longitude);
            writer.WritePropertyName(PropName_code);
            // Code, Name and Furigana close the object in the same order as indices 8 to 10 of the
            // property table.
            writer.WriteStringValue(value.Code);
            writer.WritePropertyName(PropName_name);
            writer.WriteStringValue(value.Name);
            writer.WritePropertyName(PropName_furigana);
            writer.WriteStringValue(value.Furigana);

            // The start and end calls must stay paired. An early return between them would leave
            // the writer inside an open object, and later writes would then fail validation.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes the constructor used for deserialization. Positions 0 to 8 must match the
        /// parameter order of the JMASeisStation constructor, and each Name ties an argument to the
        /// property with that PropertyName. For example, the JSON key pref maps to Prefecture
        /// through the property table, and its value lands in argument slot 0. With default
        /// options, a missing key leaves its slot at default(T), such as null for Area or a default
        /// JsonElement for lat.
        /// </summary>
        private static JsonParameterInfoValues[] JMASeisStationCtorParamInit() => [
            new()
            {
                Name = "Prefecture",
                ParameterType = typeof(JMASeisCodedLocation<int>),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "Area",
                ParameterType = typeof(JMASeisCodedLocation<string>),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "City",
                ParameterType = typeof(JMASeisCodedLocation<string>),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "Code",
                ParameterType = typeof(string),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "Name",
                ParameterType = typeof(string),
                Position = 4,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "Furigana",
                ParameterType = typeof(string),
                Position = 5,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "RawLatitude",
                ParameterType = typeof(JsonElement),
                Position = 6,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "RawLongitude",
                ParameterType = typeof(JsonElement),
                Position = 7,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "Affiliation",
                ParameterType = typeof(string),
                Position = 8,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            }];
        /// <summary>
        /// Resolves the feature type info lazily. The first call asks Options for it and stores the
        /// cast result, and later calls return the field. The cast requires Options to return a
        /// typed JsonTypeInfo for this exact generic instantiation.
        /// </summary>
        public JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>> FeatureJMAAreaProperties
            => _FeatureJMAAreaProperties ??= (JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>));

        /// <summary>
        /// Builds metadata for Feature&lt;JMAAreaProperties&gt;. Instances can only be created
        /// through its four-argument constructor, since no parameterless creator is given.
        /// </summary>
        private JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>> Create_FeatureJMAAreaProperties(JsonSerializerOptions options)
        {
            // If the options carry a converter for this type that was added at runtime, this call
            // returns type info built around that converter. In that case the generated metadata
            // below is skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>>
                {
                    // With ObjectCreator null, every instance comes from the parameterized
                    // creator, which casts args by position: 0 JsonElement, 1 Geometry, 2
                    // JMAAreaProperties, 3 double array. Those positions must agree with
                    // FeatureJMAAreaPropertiesCtorParamInit, or the casts throw
                    // InvalidCastException. SerializeHandler is null, so writing always goes
                    // through the property metadata.
                    ObjectCreator = null!,
                    ObjectWithParameterizedConstructorCreator = args => new global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>((global::System.Text.Json.JsonElement)args[0], (global::Pellaren.EEW.Models.GeoJSON.Geometry)args[1], (global::Pellaren.EEW.JMA.Map.JMAAreaProperties)args[2], (global::System.Double[])args[3]),
                    PropertyMetadataInitializer = _ => FeatureJMAAreaPropertiesPropInit(options),
                    ConstructorParameterMetadataInitializer = FeatureJMAAreaPropertiesCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, new[] { typeof(global::System.Text.Json.JsonElement), typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry), typeof(global::Pellaren.EEW.JMA.Map.JMAAreaProperties), typeof(global::System.Double[]) }, null),
                    SerializeHandler = null
                };
                // CreateObjectInfo combines the creator with the property and constructor
                // initializers, which run later when the info is configured. NumberHandling is
                // then set to null, so the type falls back to the options' number handling.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            // This is set in both branches, so info built around a runtime converter also reports
            // this context as its source.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
