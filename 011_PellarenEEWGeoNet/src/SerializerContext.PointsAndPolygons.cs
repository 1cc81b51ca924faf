/*
 * Supplies System.Text.Json metadata for three geometry types, MultiPoint, MultiPolygon and Point,
 * so the serializer context can read and write them from prebuilt descriptions. Each Create_
 * method first asks the options for a type info backed by a custom converter. Only when none is
 * found does it build a JsonObjectInfoValues that ties a two-argument constructor to a property
 * initializer and a constructor-parameter initializer. The constructor lambdas read args by index,
 * so each index must match the Position given in the parameter initializer. Both paths end by
 * setting OriginatingResolver to this context.
 */
namespace Pellaren.EEW.GeoNet {
    /// <summary>
    /// The <see cref="System.Text.Json.Serialization.JsonSerializerContext" /> for this assembly.
    /// </summary>
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<global::Pellaren.EEW.GeoNet.Model.GeoNetQuake>))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<global::Pellaren.EEW.GeoNet.Model.GeoNetQuakeHistory>))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Pellaren.EEW.GeoNet.Model.GeoNetStrong))]
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(Converters = new global::System.Type[] { typeof(global::Pellaren.EEW.Models.GeoJSON.PositionConverter) })]
    internal sealed partial class SerializerContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        // Builds the MultiPoint type info. The lookup call fills jsonTypeInfo through its out
        // parameter. When it reports success, that info is used as it is and none of the object
        // metadata below is built. Either way the same instance is returned after the resolver is
        // stamped on it.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.MultiPoint> Create_MultiPoint(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.MultiPoint>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.MultiPoint> jsonTypeInfo))
            {
                // Only reached when no converter-backed info was found. Deserialization must then
                // go through the constructor, since ObjectCreator is null and there is no
                // parameterless path.
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.MultiPoint>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.Models.GeoJSON.MultiPoint((global::Pellaren.EEW.Models.GeoJSON.Position[])args[0], (double[])args[1]),
                    PropertyMetadataInitializer = _ => MultiPointPropInit(options),
                    ConstructorParameterMetadataInitializer = MultiPointCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPoint).GetConstructor(global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, [typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]), typeof(double[])], modifiers: null),
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.MultiPoint>(options, objectInfo);
                // A null value sets no type-level number handling, so whatever the options specify
                // applies to this type.
                jsonTypeInfo.NumberHandling = null;
            }

            // Runs on both paths, including when the converter lookup supplied the info, so every
            // MultiPoint info reports this context as its origin.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // Returns exactly three property infos in a fixed order: coordinates, bbox, then the
        // extension-data bag. The array size must grow if a property is added.
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] MultiPointPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPoint),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.MultiPoint)obj).Coordinates,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Coordinates",
                JsonPropertyName = "coordinates",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPoint).GetProperty("Coordinates", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]), [], modifiers: null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            // Marks coordinates as non-nullable for both reading and writing. When the options
            // enforce nullable annotations, a null coordinates value is rejected. The bbox entry
            // gets no such flags, so a null bbox passes.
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
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(double[]), [], modifiers: null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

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
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), [], modifiers: null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);
            return properties;
        }
        // Describes the constructor parameters. Each Name matches a property name, which is how a
        // JSON value read for a property is routed to a parameter. Position gives the args slot
        // used in Create_MultiPoint.
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] MultiPointCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                // HasDefaultValue is false, so no default is declared for this parameter.
                // IsNullable false lets nullable-enforcing options reject a null value here.
                Name = "Coordinates",
                ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = default(global::Pellaren.EEW.Models.GeoJSON.Position[]),
                IsNullable = false,
            },

            new()
            {
                Name = "BoundingBox",
                ParameterType = typeof(double[]),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = default(double[]),
                IsNullable = true,
            },
        };

        // Same shape as Create_MultiPoint, but the coordinates are three levels deep: polygons,
        // then rings, then positions. A single square with no holes reads as [[[p0,p1,p2,p3,p0]]],
        // which gives a Position[1][1][5].
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.MultiPolygon> Create_MultiPolygon(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.MultiPolygon>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.MultiPolygon> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.MultiPolygon>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.Models.GeoJSON.MultiPolygon((global::Pellaren.EEW.Models.GeoJSON.Position[][][])args[0], (double[])args[1]),
                    PropertyMetadataInitializer = _ => MultiPolygonPropInit(options),
                    ConstructorParameterMetadataInitializer = MultiPolygonCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPolygon).GetConstructor(global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, [typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][][]), typeof(double[])], modifiers: null),
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.MultiPolygon>(options, objectInfo);
                // A null value sets no type-level number handling, so the options apply.
                jsonTypeInfo.NumberHandling = null;
            }

            // Stamped on both paths, as for MultiPoint.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // Same three entries in the same order as MultiPointPropInit. Only the coordinates type
        // and its declaring type differ.
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] MultiPolygonPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][][]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPolygon),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.MultiPolygon)obj).Coordinates,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Coordinates",
                JsonPropertyName = "coordinates",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPolygon).GetProperty("Coordinates", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][][]), [], modifiers: null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            // As with MultiPoint, coordinates are flagged non-nullable for get and set.
            // Nullable-enforcing options reject a null here but still allow a null bbox.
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
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(double[]), [], modifiers: null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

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
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), [], modifiers: null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);
            return properties;
        }
        // The two entries must keep Positions 0 and 1 in line with the args casts in
        // Create_MultiPolygon.
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] MultiPolygonCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                // Routed from the "coordinates" JSON value by matching this name to the
                // Coordinates property. It is not nullable, so nullable-enforcing options reject
                // null.
                Name = "Coordinates",
                ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][][]),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = default(global::Pellaren.EEW.Models.GeoJSON.Position[][][]),
                IsNullable = false,
            },

            new()
            {
                Name = "BoundingBox",
                ParameterType = typeof(double[]),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = default(double[]),
                IsNullable = true,
            },
        };

        // Builds the Point type info. The coordinates are a single Position rather than an array,
        // and the flow is otherwise the same as for the other two geometries.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Point> Create_Point(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Point>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Point> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.Point>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.Models.GeoJSON.Point((global::Pellaren.EEW.Models.GeoJSON.Position)args[0], (double[])args[1]),
                    PropertyMetadataInitializer = _ => PointPropInit(options),
                    ConstructorParameterMetadataInitializer = PointCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Point).GetConstructor(global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, [typeof(global::Pellaren.EEW.Models.GeoJSON.Position), typeof(double[])], modifiers: null),
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.Point>(options, objectInfo);
                // A null value sets no type-level number handling.
                jsonTypeInfo.NumberHandling = null;
            }

            // Stamped on both paths.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // Same three-entry layout as the other geometries. Unlike those two, no IsGetNullable or
        // IsSetNullable flags are set after coordinates is created here.
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] PointPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.Point),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.Point)obj).Coordinates,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Coordinates",
                JsonPropertyName = "coordinates",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Point).GetProperty("Coordinates", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::Pellaren.EEW.Models.GeoJSON.Position), [], modifiers: null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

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
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(double[]), [], modifiers: null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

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
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), [], modifiers: null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);
            return properties;
        }
        // Parameter order and names must stay in step with Create_Point's args indexes and the
        // property names.
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] PointCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "Coordinates",
                ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position),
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
                DefaultValue = default(double[]),
                IsNullable = true,
            },
        };
    }
}
