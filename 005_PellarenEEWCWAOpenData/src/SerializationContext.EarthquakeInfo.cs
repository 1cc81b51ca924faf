#pragma warning disable CS0162, CS8618, IDE0059, IDE0060

namespace Pellaren.EEW.CWAOpenData
{
    internal sealed partial class SerializationContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the type info for EarthquakeInfo from the given options; the returned object
        /// always has this context recorded as its originating resolver, whichever branch produced
        /// it.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo> Create_EarthquakeInfo(global::System.Text.Json.JsonSerializerOptions options)
        {
            // When the options carry a custom converter for EarthquakeInfo, the helper returns
            // type info wrapping that converter and all of the object metadata below is skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo> jsonTypeInfo))
            {
                // ObjectCreator is null, so there is no parameterless path; instances are built
                // only by the five-argument constructor, and args[0] to args[4] are cast in the
                // same order as Position 0 to 4 in EarthquakeInfoCtorParamInit. If the constructor
                // changes, both lists and the type array in ConstructorAttributeProviderFactory
                // must change together, or the casts fail at run time.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo((global::System.DateTime)args[0], (string)args[1], (float)args[2], (global::Pellaren.EEW.CWAOpenData.Model.Epicenter)args[3], (global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude)args[4]),
                    PropertyMetadataInitializer = _ => EarthquakeInfoPropInit(options),
                    ConstructorParameterMetadataInitializer = EarthquakeInfoCtorParamInit,
                    ConstructorAttributeProviderFactory = () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, new global::System.Type[]{typeof(global::System.DateTime), typeof(string), typeof(float), typeof(global::Pellaren.EEW.CWAOpenData.Model.Epicenter), typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude)}, modifiers: null),
                    SerializeHandler = EarthquakeInfoSerializeHandler,
                };
                // Combines the creator, the property initializer, the constructor parameters and
                // the handler into one JsonTypeInfo bound to these options.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>(options, objectInfo);
                // Default number handling is strict, so FocalDepth must arrive as a JSON number; a
                // quoted number such as "10.5" is not accepted.
                jsonTypeInfo.NumberHandling = default;
            }
            // Set after the branch so that converter-backed type info is also tied to this
            // context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Returns the five property descriptors in a fixed order: OriginTime, Source, FocalDepth,
        /// Epicenter, EarthquakeMagnitude. The captured options are passed in when the serializer
        /// first needs property metadata, not when the type info is created.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] EarthquakeInfoPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // NonPublic is included so the reflection lookups for attribute providers find each
            // property whatever its accessibility.
            const global::System.Reflection.BindingFlags propertyFlags = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic;
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[5];

            // OriginTime is read through a cast of the boxed object; its setter throws because the
            // property is init-only, so a value can reach the object only through the constructor
            // parameter of the same name.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.DateTime> info0 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo)obj).OriginTime,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OriginTime",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo).GetProperty("OriginTime", propertyFlags, binder: null, returnType: typeof(global::System.DateTime), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // Each descriptor is created with the same options as the owning type, so naming
            // policy and converters apply to it too.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.DateTime>(options, info0);

            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string> info1 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo)obj).Source,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Source",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo).GetProperty("Source", propertyFlags, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // Source is a string, so it is the first of the three reference-type properties to get
            // explicit nullability flags.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
            // Marks Source as non-nullable for reading and writing, so the serializer can reject
            // null here when the options ask it to respect nullable annotations.
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            // FocalDepth is a float and therefore needs no nullability flags; NumberHandling null
            // leaves it to the type-level setting.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<float> info2 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo)obj).FocalDepth,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "FocalDepth",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo).GetProperty("FocalDepth", propertyFlags, binder: null, returnType: typeof(float), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // The index must stay at 2 to keep the property order set out above.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<float>(options, info2);

            // Epicenter is a nested object whose own metadata comes from the Epicenter type info
            // in this context.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.Epicenter> info3 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo)obj).Epicenter,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Epicenter",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo).GetProperty("Epicenter", propertyFlags, binder: null, returnType: typeof(global::Pellaren.EEW.CWAOpenData.Model.Epicenter), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // Stored at index 3 before its nullability flags are set on the same element.
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.CWAOpenData.Model.Epicenter>(options, info3);
            // Like Source, Epicenter is declared non-nullable in both directions.
            properties[3].IsGetNullable = false;
            properties[3].IsSetNullable = false;

            // EarthquakeMagnitude is the last of the five properties, matching constructor
            // position 4.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude> info4 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo)obj).EarthquakeMagnitude,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EarthquakeMagnitude",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo).GetProperty("EarthquakeMagnitude", propertyFlags, binder: null, returnType: typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // Stored at index 4, the final slot of the five-element array.
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude>(options, info4);
            // Non-nullable in both directions, the same as Source and Epicenter.
            properties[4].IsGetNullable = false;
            properties[4].IsSetNullable = false;
            
            // Every slot from 0 to 4 is filled before the array is returned.
            return properties;
        }
        /// <summary>
        /// Writes an EarthquakeInfo straight to the writer, without the property metadata, in the
        /// fixed order OriginTime, Source, FocalDepth, Epicenter, EarthquakeMagnitude. The
        /// PropName_ values supply the JSON names.
        /// </summary>
        private void EarthquakeInfoSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo value)
        {
            // A null instance is written as the JSON literal null rather than as an empty object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // The DateTime is written as an ISO 8601 string.
            writer.WriteString(PropName_OriginTime, value.OriginTime);
            // A null Source is written as the JSON literal null; the non-nullable flags set above
            // are not checked here.
            writer.WriteString(PropName_Source, value.Source);
            writer.WriteNumber(PropName_FocalDepth, value.FocalDepth);
            // The property name is written first, and the nested handler then writes the value,
            // which is either an object or null.
            writer.WritePropertyName(PropName_Epicenter);
            EpicenterSerializeHandler(writer, value.Epicenter);
            // EarthquakeMagnitudeSerializeHandler below writes null for a null magnitude, so the
            // property is never left without a value.
            writer.WritePropertyName(PropName_EarthquakeMagnitude);
            EarthquakeMagnitudeSerializeHandler(writer, value.EarthquakeMagnitude);
            // Closes the object opened above; each WriteStartObject must be matched or the writer
            // ends in an invalid state.
            writer.WriteEndObject();
        }
        /// <summary>
        /// Describes the five constructor parameters. Each Name matches a property name, so the
        /// JSON properties bind to the arguments, and each Position is the index into args used by
        /// the creator in Create_EarthquakeInfo. None has a default value, and none is marked
        /// nullable.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] EarthquakeInfoCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                // Position 0 takes the OriginTime value; a DateTime cannot be null, so IsNullable
                // is false.
                Name = "OriginTime",
                ParameterType = typeof(global::System.DateTime),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
            new()
            {
                Name = "Source",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
            new()
            {
                Name = "FocalDepth",
                ParameterType = typeof(float),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
            new()
            {
                Name = "Epicenter",
                ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Epicenter),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
            new()
            {
                Name = "EarthquakeMagnitude",
                ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude),
                Position = 4,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            }
        };

        ///<summary>Defines how <see cref="global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude"/> is serialized and deserialized.</summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude> EarthquakeMagnitude => _EarthquakeMagnitude ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude));

        /// <summary>
        /// Builds the type info for EarthquakeMagnitude using the same converter-first pattern as
        /// Create_EarthquakeInfo, with a two-argument constructor.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude> Create_EarthquakeMagnitude(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A custom converter in the options replaces all of the object metadata for
            // EarthquakeMagnitude.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude> jsonTypeInfo))
            {
                // args[0] is the string MagnitudeType and args[1] the float MagnitudeValue, in
                // line with positions 0 and 1 in EarthquakeMagnitudeCtorParamInit and the type
                // array used to find the constructor.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude((string)args[0], (float)args[1]),
                    PropertyMetadataInitializer = _ => EarthquakeMagnitudePropInit(options),
                    ConstructorParameterMetadataInitializer = EarthquakeMagnitudeCtorParamInit,
                    ConstructorAttributeProviderFactory = () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, new global::System.Type[]{typeof(string), typeof(float)}, modifiers: null),
                    SerializeHandler = EarthquakeMagnitudeSerializeHandler,
                };
                // Creates the object type info for EarthquakeMagnitude from the values above and
                // these options.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude>(options, objectInfo);
                // Strict number handling again: MagnitudeValue must be a JSON number, not a
                // string.
                jsonTypeInfo.NumberHandling = default;
            }
            // Applies to both branches, so converter-backed type info also points back to this
            // context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Returns two descriptors, MagnitudeType at index 0 and MagnitudeValue at index 1.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] EarthquakeMagnitudePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The same flag set as in EarthquakeInfoPropInit, so non-public properties are also
            // found by the attribute lookups.
            const global::System.Reflection.BindingFlags propertyFlags = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic;
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            // Unlike Source, MagnitudeType gets no non-nullable flags after creation, so null is
            // left allowed, which matches IsNullable = true on its constructor parameter.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string> info0 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude)obj).MagnitudeType,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MagnitudeType",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude).GetProperty("MagnitudeType", propertyFlags, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // Stored at index 0; no nullability flags follow for this string property.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            // MagnitudeValue is read through a cast; like every property here, its setter throws
            // and the value reaches the object only through the constructor.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<float> info1 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude)obj).MagnitudeValue,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MagnitudeValue",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude).GetProperty("MagnitudeValue", propertyFlags, binder: null, returnType: typeof(float), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            // Index 1 fills the two-element array.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<float>(options, info1);
            
            return properties;
        }
        /// <summary>
        /// Writes an EarthquakeMagnitude as an object with MagnitudeType followed by
        /// MagnitudeValue; EarthquakeInfoSerializeHandler calls it for the nested magnitude.
        /// </summary>
        private void EarthquakeMagnitudeSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude value)
        {
            // Null gives the JSON literal null, so EarthquakeInfo's magnitude property is always
            // followed by a value.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // A null MagnitudeType is written as the JSON literal null.
            writer.WriteString(PropName_MagnitudeType, value.MagnitudeType);
            writer.WriteNumber(PropName_MagnitudeValue, value.MagnitudeValue);
            writer.WriteEndObject();
        }
        /// <summary>
        /// Two parameters: MagnitudeType at position 0 is marked nullable, and MagnitudeValue at
        /// position 1 is a float and is not.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] EarthquakeMagnitudeCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                // The name must match the MagnitudeType property so the JSON value binds to this
                // parameter.
                Name = "MagnitudeType",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = true,
            },
            new()
            {
                Name = "MagnitudeValue",
                ParameterType = typeof(float),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            }
        };

        ///<summary>Defines how <see cref="global::Pellaren.EEW.CWAOpenData.Model.Epicenter"/> is serialized and deserialized.</summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Epicenter> Epicenter => _Epicenter ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Epicenter>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.Epicenter));

        /// <summary>
        /// Builds the type info for Epicenter with the same converter-first pattern; its
        /// constructor takes a string and two floats, cast from args[0], args[1] and args[2].
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Epicenter> Create_Epicenter(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A custom converter for Epicenter in the options bypasses the object metadata below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.Epicenter>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Epicenter> jsonTypeInfo))
            {
                // The creator's argument order must match both the type array passed to
                // GetConstructor and EpicenterCtorParamInit, or the argument casts fail.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.CWAOpenData.Model.Epicenter> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.CWAOpenData.Model.Epicenter((string)args[0], (float)args[1], (float)args[2]),
                    PropertyMetadataInitializer = _ => EpicenterPropInit(options),
                    ConstructorParameterMetadataInitializer = EpicenterCtorParamInit,
                    ConstructorAttributeProviderFactory = () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Epicenter).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, new global::System.Type[]{typeof(string), typeof(float), typeof(float)}, modifiers: null),
                    SerializeHandler = EpicenterSerializeHandler,
                };
                // Produces the object type info for Epicenter from these values and the options.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.CWAOpenData.Model.Epicenter>(options, objectInfo);
                // Strict default number handling, so both float arguments must be JSON numbers.
                jsonTypeInfo.NumberHandling = default;
            }
            // Records this context as the resolver on both paths before returning.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore CS0162, CS8618, IDE0059, IDE0060
