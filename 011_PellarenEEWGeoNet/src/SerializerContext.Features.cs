/*
 * Builds System.Text.Json metadata for GeoJSON features and feature collections that carry GeoNet
 * payloads, so the serializer reads and writes them through prepared delegates instead of
 * discovering members itself. Each Create_ method first lets a custom converter registered on the
 * options take over the type; otherwise it assembles object or array metadata and tags it with
 * this context. Object metadata pairs a property list, which mostly serves writing, with
 * constructor parameter descriptors and a creator delegate that builds the immutable instance on
 * reading. Array metadata carries a handler that writes each element through the element's own
 * cached metadata. Public metadata properties resolve through Options on first use and keep the
 * result in a backing field.
 */
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.GeoNet.Model;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.GeoNet
{
    [JsonSourceGenerationOptions(Converters = [
        typeof(PositionConverter),
    ])]
    [JsonSerializable(typeof(FeatureCollection<GeoNetQuake>))]
    [JsonSerializable(typeof(FeatureCollection<GeoNetQuakeHistory>))]
    [JsonSerializable(typeof(GeoNetStrong))]
    internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Describes the four constructor parameters of Feature&lt;GeoNetQuakeHistory&gt;. The
        /// serializer fills an argument array by Position, so 0 to 3 must follow the constructor's
        /// order: Id, Geometry, Properties, BoundingBox. Id and Geometry are marked non-nullable,
        /// while Properties and BoundingBox may be null. HasDefaultValue is false throughout, so
        /// the descriptors supply no default value for an argument that the JSON omits.
        /// </summary>
        private static JsonParameterInfoValues[] FeatureGeoNetQuakeHistoryCtorParamInit() => new JsonParameterInfoValues[4]
        {
        new JsonParameterInfoValues
        {
            Name = "Id",
            ParameterType = typeof(JsonElement),
            Position = 0,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false
        },
        new JsonParameterInfoValues
        {
            Name = "Geometry",
            ParameterType = typeof(Geometry),
            Position = 1,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false
        },
        new JsonParameterInfoValues
        {
            Name = "Properties",
            ParameterType = typeof(GeoNetQuakeHistory),
            Position = 2,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = true
        },
        new JsonParameterInfoValues
        {
            Name = "BoundingBox",
            ParameterType = typeof(double[]),
            Position = 3,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = true
        }
        };

        /// <summary>
        /// Returns metadata for an array of quake-history features. The array path runs only when
        /// the options hold no runtime custom converter for this exact array type. If such a
        /// converter exists, its metadata is returned instead, and the handler below is not
        /// attached.
        /// </summary>
        private JsonTypeInfo<Feature<GeoNetQuakeHistory>[]> Create_FeatureGeoNetQuakeHistoryArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<Feature<GeoNetQuakeHistory>[]>(options, out var typeInfo))
            {
                JsonCollectionInfoValues<Feature<GeoNetQuakeHistory>[]> info = new JsonCollectionInfoValues<Feature<GeoNetQuakeHistory>[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = FeatureGeoNetQuakeHistoryArraySerializeHandler
                };
                typeInfo = JsonMetadataServices.CreateArrayInfo(options, info);
                // Null leaves number handling at the options-wide setting rather than overriding
                // it for this type.
                typeInfo.NumberHandling = null;
            }
            // Set on both branches, so converter-backed metadata is also marked as coming from
            // this context.
            typeInfo.OriginatingResolver = this;
            return typeInfo;
        }

        /// <summary>
        /// Serialize handler for quake-history feature arrays. A null array is written as JSON
        /// null, and an empty array as []. Otherwise each element is written in index order using
        /// the FeatureGeoNetQuakeHistory metadata, so every feature gets the same per-property
        /// handling as a lone feature.
        /// </summary>
        private void FeatureGeoNetQuakeHistoryArraySerializeHandler(Utf8JsonWriter writer, Feature<GeoNetQuakeHistory>[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                JsonSerializer.Serialize(writer, value[i], FeatureGeoNetQuakeHistory);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Lazy cache: the first read asks Options for the metadata and casts it to the typed form,
        /// and later reads return the stored instance. Array serialization of strong-station
        /// features depends on this property.
        /// </summary>
        public JsonTypeInfo<Feature<GeoNetStrongStation>> FeatureGeoNetStrongStation => _FeatureGeoNetStrongStation ?? (_FeatureGeoNetStrongStation = (JsonTypeInfo<Feature<GeoNetStrongStation>>)base.Options.GetTypeInfo(typeof(Feature<GeoNetStrongStation>)));

        /// <summary>
        /// Builds object metadata for Feature&lt;GeoNetStrongStation&gt;. Instances are created
        /// only through the four-argument constructor. The creator casts args[0] to args[3] in the
        /// same order as the Position values in FeatureGeoNetStrongStationCtorParamInit, so
        /// reordering either side breaks reading. SerializeHandler is null, so writing goes through
        /// the property list rather than a fast path.
        /// </summary>
        private JsonTypeInfo<Feature<GeoNetStrongStation>> Create_FeatureGeoNetStrongStation(JsonSerializerOptions options)
        {
            // The local copy is what the property-initializer lambda captures, so the property
            // list is built against the same options passed here.
            JsonSerializerOptions options2 = options;
            if (!TryGetTypeInfoForRuntimeCustomConverter<Feature<GeoNetStrongStation>>(options2, out var typeInfo))
            {
                JsonObjectInfoValues<Feature<GeoNetStrongStation>> objectInfo = new JsonObjectInfoValues<Feature<GeoNetStrongStation>>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = ((object[] args) => new Feature<GeoNetStrongStation>((JsonElement)args[0], (Geometry)args[1], (GeoNetStrongStation)args[2], (double[])args[3])),
                    PropertyMetadataInitializer = ((JsonSerializerContext _) => FeatureGeoNetStrongStationPropInit(options2)),
                    ConstructorParameterMetadataInitializer = FeatureGeoNetStrongStationCtorParamInit,
                    ConstructorAttributeProviderFactory = () => typeof(Feature<GeoNetStrongStation>).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, binder: null, new Type[4]
                    {
                    typeof(JsonElement),
                    typeof(Geometry),
                    typeof(GeoNetStrongStation),
                    typeof(double[])
                    }, null),
                    SerializeHandler = null
                };
                typeInfo = JsonMetadataServices.CreateObjectInfo(options2, objectInfo);
                typeInfo.NumberHandling = null;
            }
            typeInfo.OriginatingResolver = this;
            return typeInfo;
        }

        /// <summary>
        /// Lists five properties: id, geometry, properties, bbox and the extension-data bag. Index
        /// order in the array is also the order in which the four named members are written. The
        /// first four have setters that throw, so on reading their values reach the object only
        /// through constructor arguments matched by name. ExtensionData is the only property with a
        /// working setter.
        /// </summary>
        private static JsonPropertyInfo[] FeatureGeoNetStrongStationPropInit(JsonSerializerOptions options)
        {
            JsonPropertyInfo[] array = new JsonPropertyInfo[5];
            JsonPropertyInfoValues<JsonElement> info = new JsonPropertyInfoValues<JsonElement>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Feature<GeoNetStrongStation>),
                Converter = null,
                Getter = ((object obj) => ((Feature<GeoNetStrongStation>)obj).Id),
                Setter = delegate
                {
                    // Id is init-only, so it can be set only through the constructor argument. Any
                    // attempt to assign it after construction throws.
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Id",
                JsonPropertyName = "id",
                AttributeProviderFactory = () => typeof(Feature<GeoNetStrongStation>).GetProperty("Id", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(JsonElement), Type.EmptyTypes, null)
            };
            array[0] = JsonMetadataServices.CreatePropertyInfo(options, info);
            JsonPropertyInfoValues<Geometry> info2 = new JsonPropertyInfoValues<Geometry>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Feature<GeoNetStrongStation>),
                Converter = null,
                Getter = ((object obj) => ((Feature<GeoNetStrongStation>)obj).Geometry),
                Setter = delegate
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Geometry",
                JsonPropertyName = "geometry",
                AttributeProviderFactory = () => typeof(Feature<GeoNetStrongStation>).GetProperty("Geometry", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(Geometry), Type.EmptyTypes, null)
            };
            array[1] = JsonMetadataServices.CreatePropertyInfo<Geometry>(options, info2);
            // Geometry is marked non-nullable in both directions. When the options respect
            // nullable annotations, a null geometry is rejected on read and on write. The other
            // properties carry no such flags.
            array[1].IsGetNullable = false;
            array[1].IsSetNullable = false;
            JsonPropertyInfoValues<GeoNetStrongStation> info3 = new JsonPropertyInfoValues<GeoNetStrongStation>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Feature<GeoNetStrongStation>),
                Converter = null,
                Getter = ((object obj) => ((Feature<GeoNetStrongStation>)obj).Properties),
                Setter = delegate
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Properties",
                JsonPropertyName = "properties",
                AttributeProviderFactory = () => typeof(Feature<GeoNetStrongStation>).GetProperty("Properties", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(GeoNetStrongStation), Type.EmptyTypes, null)
            };
            array[2] = JsonMetadataServices.CreatePropertyInfo(options, info3);
            // BoundingBox and ExtensionData are declared on GeoJSONObject, and their getters cast
            // the feature to that type to reach them.
            JsonPropertyInfoValues<double[]> info4 = new JsonPropertyInfoValues<double[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(GeoJSONObject),
                Converter = null,
                Getter = ((object obj) => ((GeoJSONObject)obj).BoundingBox),
                Setter = delegate
                {
                    throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "BoundingBox",
                JsonPropertyName = "bbox",
                AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("BoundingBox", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(double[]), Type.EmptyTypes, null)
            };
            array[3] = JsonMetadataServices.CreatePropertyInfo(options, info4);
            // Extension data has no JSON name of its own. On reading it collects every member that
            // matches no other property. On writing those entries are emitted inline as ordinary
            // members.
            JsonPropertyInfoValues<IDictionary<string, JsonElement>> info5 = new JsonPropertyInfoValues<IDictionary<string, JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(GeoJSONObject),
                Converter = null,
                Getter = ((object obj) => ((GeoJSONObject)obj).ExtensionData),
                Setter = delegate(object obj, IDictionary<string, JsonElement> value)
                {
                    ((GeoJSONObject)obj).ExtensionData = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = true,
                NumberHandling = null,
                PropertyName = "ExtensionData",
                JsonPropertyName = null,
                AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("ExtensionData", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(IDictionary<string, JsonElement>), Type.EmptyTypes, null)
            };
            // The extension bag takes the last slot, after all four named properties.
            array[4] = JsonMetadataServices.CreatePropertyInfo(options, info5);
            return array;
        }

        /// <summary>
        /// Constructor parameter descriptors for Feature&lt;GeoNetStrongStation&gt;. Parameters are
        /// bound by name to the properties above, for example a JSON "id" value reaches parameter
        /// Id at position 0. Nullability matches the quake-history variant: Id and Geometry are
        /// required, while Properties and BoundingBox may be null.
        /// </summary>
        private static JsonParameterInfoValues[] FeatureGeoNetStrongStationCtorParamInit() => new JsonParameterInfoValues[4]
        {
        new JsonParameterInfoValues
        {
            Name = "Id",
            ParameterType = typeof(JsonElement),
            Position = 0,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false
        },
        new JsonParameterInfoValues
        {
            Name = "Geometry",
            ParameterType = typeof(Geometry),
            Position = 1,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false
        },
        new JsonParameterInfoValues
        {
            Name = "Properties",
            ParameterType = typeof(GeoNetStrongStation),
            Position = 2,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = true
        },
        new JsonParameterInfoValues
        {
            Name = "BoundingBox",
            ParameterType = typeof(double[]),
            Position = 3,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = true
        }
        };

        /// <summary>
        /// Same pattern as the quake-history array. Custom converter metadata wins if present;
        /// otherwise array metadata uses the handler below and inherits number handling from the
        /// options.
        /// </summary>
        private JsonTypeInfo<Feature<GeoNetStrongStation>[]> Create_FeatureGeoNetStrongStationArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<Feature<GeoNetStrongStation>[]>(options, out var typeInfo))
            {
                JsonCollectionInfoValues<Feature<GeoNetStrongStation>[]> info = new JsonCollectionInfoValues<Feature<GeoNetStrongStation>[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = FeatureGeoNetStrongStationArraySerializeHandler
                };
                typeInfo = JsonMetadataServices.CreateArrayInfo(options, info);
                typeInfo.NumberHandling = null;
            }
            typeInfo.OriginatingResolver = this;
            return typeInfo;
        }

        /// <summary>
        /// A null array writes JSON null. Otherwise each station feature is written through the
        /// cached FeatureGeoNetStrongStation metadata, so a three-element array produces three full
        /// feature objects between the brackets.
        /// </summary>
        private void FeatureGeoNetStrongStationArraySerializeHandler(Utf8JsonWriter writer, Feature<GeoNetStrongStation>[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                JsonSerializer.Serialize(writer, value[i], FeatureGeoNetStrongStation);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Lazily resolved and cached metadata for a quake feature collection, obtained from
        /// Options on first access and reused afterwards.
        /// </summary>
        public JsonTypeInfo<FeatureCollection<GeoNetQuake>> FeatureCollectionGeoNetQuake => _FeatureCollectionGeoNetQuake ?? (_FeatureCollectionGeoNetQuake = (JsonTypeInfo<FeatureCollection<GeoNetQuake>>)base.Options.GetTypeInfo(typeof(FeatureCollection<GeoNetQuake>)));

        /// <summary>
        /// Builds metadata for FeatureCollection&lt;GeoNetQuake&gt;. On reading, the creator passes
        /// args[0] as the feature array and args[1] as the bounding box to the two-parameter
        /// constructor. The constructor lookup for attributes uses exactly those two parameter
        /// types. Writing goes through the property list because no serialize handler is set.
        /// </summary>
        private JsonTypeInfo<FeatureCollection<GeoNetQuake>> Create_FeatureCollectionGeoNetQuake(JsonSerializerOptions options)
        {
            JsonSerializerOptions options2 = options;
            if (!TryGetTypeInfoForRuntimeCustomConverter<FeatureCollection<GeoNetQuake>>(options2, out var typeInfo))
            {
                JsonObjectInfoValues<FeatureCollection<GeoNetQuake>> objectInfo = new JsonObjectInfoValues<FeatureCollection<GeoNetQuake>>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = ((object[] args) => new FeatureCollection<GeoNetQuake>((Feature<GeoNetQuake>[])args[0], (double[])args[1])),
                    PropertyMetadataInitializer = ((JsonSerializerContext _) => FeatureCollectionGeoNetQuakePropInit(options2)),
                    ConstructorParameterMetadataInitializer = FeatureCollectionGeoNetQuakeCtorParamInit,
                    ConstructorAttributeProviderFactory = () => typeof(FeatureCollection<GeoNetQuake>).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, binder: null, new Type[2]
                    {
                    typeof(Feature<GeoNetQuake>[]),
                    typeof(double[])
                    }, null),
                    SerializeHandler = null
                };
                typeInfo = JsonMetadataServices.CreateObjectInfo(options2, objectInfo);
                // As with the other types, null inherits the options' number handling.
                typeInfo.NumberHandling = null;
            }
            // The context is recorded as the source of this metadata on both the converter and
            // object-metadata branches.
            typeInfo.OriginatingResolver = this;
            return typeInfo;
        }
    }
}
