/*
 * Supplies System.Text.Json contract metadata for GeoJSON geometry types, for feature collections
 * carrying tsunami threat zone properties, and for the geometry array those collections nest. The
 * serializer reaches a type's contract through a Create_ method, or lazily through the Geometry
 * property. Each Create_ method first lets a converter registered on the options win; otherwise it
 * builds object or array metadata whose property and constructor-parameter initializers are the
 * PropInit and CtorParamInit methods that follow. Those initializers run only when the serializer
 * asks for them. Most model properties are init-only, so values read from JSON reach the objects
 * only through constructor arguments. Position values are handled by the PositionConverter named
 * in the class attributes.
 */
#pragma warning disable
namespace Pellaren.EEW.NOAA.Map
{
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::System.Collections.Generic.List<global::PTWCTsunamiThreatZone>))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<global::NWSForecastZoneProperties>))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<global::PTWCTsunamiThreatZoneProperties>))]
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(Converters = new global::System.Type[] { typeof(global::Pellaren.EEW.Models.GeoJSON.PositionConverter)})]
    internal sealed partial class SerializerContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        // Builds the three property contracts of a tsunami threat zone feature collection: the
        // features array, the bbox inherited from GeoJSONObject, and the extension-data bag. The
        // order here sets the order in which members are written.
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] FeatureCollectionPTWCTsunamiThreatZonePropertiesPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The array length must match the number of infoN blocks below; any slot left unfilled
            // would stay null in the returned contract.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];
            // Features maps to the JSON name "features". Its setter throws because the property is
            // init-only, so on read the value arrives through constructor parameter position 0
            // rather than through this setter.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Feature<PTWCTsunamiThreatZoneProperties>[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<PTWCTsunamiThreatZoneProperties>),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<PTWCTsunamiThreatZoneProperties>)obj).Features,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Features",
                JsonPropertyName = "features",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<PTWCTsunamiThreatZoneProperties>).GetProperty("Features", (global::System.Reflection.BindingFlags)52, null, typeof(global::Pellaren.EEW.Models.GeoJSON.Feature<PTWCTsunamiThreatZoneProperties>[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            // CreatePropertyInfo binds these values to the options, so any converters or naming
            // settings on options apply to this member.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.Models.GeoJSON.Feature<PTWCTsunamiThreatZoneProperties>[]>(options, info0);
            // Marks features as non-nullable in both directions; the serializer checks these flags
            // only when the options enforce nullable annotations, and then a JSON null for
            // "features" is rejected.
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;
            // The bbox contract is declared on the GeoJSONObject base, so the getter casts to the
            // base type and works for every derived GeoJSON type using this block. It is left
            // nullable, unlike features.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).BoundingBox,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "BoundingBox",
                JsonPropertyName = "bbox",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", (global::System.Reflection.BindingFlags)52, null, typeof(double[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            // BoundingBox also has a throwing setter, so on read it is filled only through
            // constructor parameter position 1.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double[]>(options, info1);
            // Extension data has a real setter and IsExtensionData set, so JSON members that match
            // no other property are gathered into this dictionary as JsonElement values and
            // written back out on serialization.
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData,
                Setter = static (obj, value) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = true,
                NumberHandling = null,
                PropertyName = "ExtensionData",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", (global::System.Reflection.BindingFlags)52, null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Extension data gets no IsGetNullable or IsSetNullable adjustment, so it keeps the
            // library defaults.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>(options, info2);
            return properties;
        }
        // Describes the constructor parameters used to rebuild the collection on read. Names match
        // the property names above, which is how System.Text.Json pairs a JSON member such as
        // "features" with parameter position 0 through its property.
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] FeatureCollectionPTWCTsunamiThreatZonePropertiesCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
            {
                new()
                {
                    // Features is declared non-nullable with no default, while BoundingBox at
                    // position 1 is nullable, so a document with no "bbox" member passes null for
                    // it.
                    Name = "Features",
                    ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Feature<PTWCTsunamiThreatZoneProperties>[]),
                    Position = 0,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = false,
                },
                new()
                {
                    Name = "BoundingBox",
                    ParameterType = typeof(double[]),
                    Position = 1,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = true,
                }
            };

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry> Geometry
        {
            // Caches the resolved contract in _Geometry on first access; later reads return the
            // cached instance. Options.GetTypeInfo goes back through this resolver, which ends up
            // in Create_Geometry.
            get => _Geometry ?? (_Geometry = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry)));
        }

        // Builds the contract for Geometry, which is read by calling its single-argument
        // constructor with the bbox value.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry> Create_Geometry(global::System.Text.Json.JsonSerializerOptions options)
        {
            // If the options already carry a runtime converter for Geometry, that contract is used
            // as-is and the object metadata below is skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Geometry>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.Geometry>
                {
                    // ObjectCreator is null because no parameterless constructor is offered; every
                    // read goes through the parameterized creator on the next line.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.Models.GeoJSON.Geometry((double[])args[0]),
                    PropertyMetadataInitializer = _ => GeometryPropInit(options),
                    ConstructorParameterMetadataInitializer = GeometryCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry).GetConstructor((global::System.Reflection.BindingFlags)52, null, new global::System.Type[]{typeof(double[])}, null),
                    SerializeHandler = null
                };
                // SerializeHandler is null, so Geometry is written through the property metadata
                // rather than a dedicated write method.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            // Set on both branches so the returned contract records this context as its source,
            // whether it came from a runtime converter or from the metadata above.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        // Geometry exposes only the two members it inherits from GeoJSONObject: bbox and extension
        // data. The blocks repeat the ones used for the feature collection.
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] GeometryPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];
            // The bbox setter throws, so on read this value comes only from constructor parameter
            // position 0.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).BoundingBox,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "BoundingBox",
                JsonPropertyName = "bbox",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", (global::System.Reflection.BindingFlags)52, null, typeof(double[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double[]>(options, info0);
            // Unmatched JSON members of a geometry object land in this dictionary, which has a
            // real setter.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData,
                Setter = static (obj, value) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = true,
                NumberHandling = null,
                PropertyName = "ExtensionData",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", (global::System.Reflection.BindingFlags)52, null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>(options, info1);
            return properties;
        }
        // One parameter, BoundingBox at position 0, matching the args[0] cast in Create_Geometry;
        // nullable with no default, so a missing "bbox" passes null.
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] GeometryCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
            {
                new()
                {
                    Name = "BoundingBox",
                    ParameterType = typeof(double[]),
                    Position = 0,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = true,
                }
            };

        // Builds the contract for a Geometry array, the type of GeometryCollection.Geometries.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry[]> Create_GeometryArray(global::System.Text.Json.JsonSerializerOptions options)
        {
            // As with the object types, a converter registered on the options takes precedence
            // over this array metadata.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry[]> jsonTypeInfo))
            {
                var collectionInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>
                {
                    // Arrays need no creator; the library collects the elements and produces the
                    // array itself.
                    ObjectCreator = null,
                    SerializeHandler = GeometryArraySerializeHandler
                };
                // CreateArrayInfo takes the element type as its generic argument and yields
                // metadata for Geometry[].
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // Write path for Geometry arrays. It emits a JSON array and serializes each element
        // through the cached Geometry contract.
        private void GeometryArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Geometry[] value)
        {
            // A null array becomes a JSON null instead of an empty array, so null and empty stay
            // distinct on output: null writes null, a zero-length array writes [].
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // The start and end array tokens bracket the loop. If an element throws, the end token
            // is never written.
            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                // Each element is written with the Geometry contract obtained from the property
                // above, so the first element written also fills the _Geometry cache.
                global::System.Text.Json.JsonSerializer.Serialize(writer, value[i], Geometry);
            }
            writer.WriteEndArray();
        }
        // Builds the contract for GeometryCollection, which is read through its two-argument
        // constructor taking the geometries array and the bbox.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection> Create_GeometryCollection(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection>
                {
                    // args[0] and args[1] follow GeometryCollectionCtorParamInit, with Geometries
                    // at position 0 and BoundingBox at position 1; the casts must match those
                    // parameter types.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.Models.GeoJSON.GeometryCollection((global::Pellaren.EEW.Models.GeoJSON.Geometry[])args[0], (double[])args[1]),
                    PropertyMetadataInitializer = _ => GeometryCollectionPropInit(options),
                    ConstructorParameterMetadataInitializer = GeometryCollectionCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection).GetConstructor((global::System.Reflection.BindingFlags)52, null, new global::System.Type[]{typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[]), typeof(double[])}, null),
                    SerializeHandler = null
                };
                // No SerializeHandler is given, so writing uses the property metadata from
                // GeometryCollectionPropInit, in its order: geometries, bbox, then extension data.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] GeometryCollectionPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Three members: the collection's own geometries array plus the bbox and extension
            // data inherited from GeoJSONObject.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>
            {
                // Geometries maps to "geometries" and has a throwing init-only setter, so on read
                // it is supplied only through constructor position 0.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeometryCollection)obj).Geometries,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Geometries",
                JsonPropertyName = "geometries",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection).GetProperty("Geometries", (global::System.Reflection.BindingFlags)52, null, typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            // The element values of this property go through the Geometry[] contract that
            // Create_GeometryArray builds.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>(options, info0);
            // Geometries is non-nullable for reading and writing; under enforced nullable
            // annotations a JSON null for "geometries" fails instead of passing null into the
            // constructor.
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).BoundingBox,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "BoundingBox",
                JsonPropertyName = "bbox",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", (global::System.Reflection.BindingFlags)52, null, typeof(double[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double[]>(options, info1);
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData,
                Setter = static (obj, value) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = true,
                NumberHandling = null,
                PropertyName = "ExtensionData",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", (global::System.Reflection.BindingFlags)52, null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>(options, info2);
            return properties;
        }
        // Parameter order must stay aligned with the args indexes in Create_GeometryCollection:
        // geometries first as non-nullable, bbox second as nullable.
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] GeometryCollectionCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
            {
                new()
                {
                    // Name matches the Geometries property, which links the JSON member
                    // "geometries" to this parameter.
                    Name = "Geometries",
                    ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[]),
                    Position = 0,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = false,
                },
                new()
                {
                    Name = "BoundingBox",
                    ParameterType = typeof(double[]),
                    Position = 1,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = true,
                }
            };
        // Builds the contract for LineString, read through a constructor that takes a Position
        // array and the bbox.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.LineString> Create_LineString(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A runtime converter for LineString on the options replaces this metadata, just as
            // for the other geometry types.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.LineString>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.LineString> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.LineString>
                {
                    // No parameterless creator is given, so reading a LineString always goes
                    // through its two-argument constructor.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.Models.GeoJSON.LineString((global::Pellaren.EEW.Models.GeoJSON.Position[])args[0], (double[])args[1]),
                    PropertyMetadataInitializer = _ => LineStringPropInit(options),
                    ConstructorParameterMetadataInitializer = LineStringCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.LineString).GetConstructor((global::System.Reflection.BindingFlags)52, null, new global::System.Type[]{typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]), typeof(double[])}, null),
                    SerializeHandler = null
                };
                // LineStringPropInit and LineStringCtorParamInit are deferred through the
                // initializers above and run only when the serializer first needs LineString
                // members.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.LineString>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            // Records this context as the contract's source, whichever branch produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore
