/*
 * Supplies System.Text.Json metadata and a direct writer for Earthquake and Earthquake[], built
 * from explicitly listed property, constructor and writer code rather than discovered at run time.
 * Create_Earthquake assembles the object metadata from EarthquakePropInit's property list and
 * EarthquakeCtorParamInit's constructor parameter list. Every property setter throws, so
 * deserialization can only fill an Earthquake through its ten-argument constructor. Serialization
 * goes through EarthquakeSerializeHandler, which hands the nested values to their own handlers;
 * the array handler reuses it for each element. EarthquakeArray and EarthquakeInfo fetch type info
 * from the context's Options on first use and cache it.
 */
using Pellaren.EEW.CWAOpenData.Model;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.CWAOpenData
{
    internal sealed partial class SerializationContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the type info the serializer uses for Earthquake under the given options; the
        /// same options object is captured by the property initializer so the property metadata
        /// matches the owning type info.
        /// </summary>
        private JsonTypeInfo<Earthquake> Create_Earthquake(JsonSerializerOptions options)
        {
            // A converter registered at run time for Earthquake in the options takes precedence,
            // and its type info is used as is; only without one is the metadata below assembled.
            if (!TryGetTypeInfoForRuntimeCustomConverter<Earthquake>(options, out JsonTypeInfo<Earthquake> objectInfo))
            {
                // ObjectCreator is null because there is no parameterless construction path: the
                // parameterized creator receives an args array ordered exactly as
                // EarthquakeCtorParamInit lists positions 0 to 9, so reordering either side
                // without the other would cast the wrong argument, such as a ReportType string
                // landing where ReportImageURI is expected.
                JsonObjectInfoValues<Earthquake> objectInfoValues = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new Earthquake((int)args[0], (string)args[1], (string)args[2], (string)args[3], (string)args[4], (string)args[5], (string)args[6], (string)args[7], (EarthquakeInfo)args[8], (Intensity)args[9]),
                    PropertyMetadataInitializer = _ => EarthquakePropInit(options),
                    ConstructorParameterMetadataInitializer = EarthquakeCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(Earthquake).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, [typeof(int), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(EarthquakeInfo), typeof(Intensity)], modifiers: null),
                    SerializeHandler = EarthquakeSerializeHandler
                };

                // The property and constructor initializers are handed over as callbacks, so the
                // property array is not built until the serializer asks for it.
                objectInfo = JsonMetadataServices.CreateObjectInfo<Earthquake>(options, objectInfoValues);
                // A null NumberHandling leaves number handling to whatever the options specify
                // instead of overriding it for this type.
                objectInfo.NumberHandling = null;
            }

            // Set on both branches so the type info, including one obtained from a custom
            // converter, reports this context as the resolver that produced it.
            objectInfo.OriginatingResolver = this;
            return objectInfo;
        }

        /// <summary>
        /// Produces the ten property descriptors in the order they appear in the array, which is
        /// also the order EarthquakeSerializeHandler writes them; indices 0 to 5 are read from
        /// Earthquake and 6 to 9 through a CWAReport cast.
        /// </summary>
        private static JsonPropertyInfo[] EarthquakePropInit(JsonSerializerOptions options)
        {
            // The array size must equal the number of descriptors filled below; an eleventh
            // property would need both a larger array and a new index.
            JsonPropertyInfo[] properties = new JsonPropertyInfo[10];

            // EarthquakeNo is an int, so unlike the string and object properties it gets no
            // nullability flags afterwards.
            var info0 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Earthquake),
                Converter = null,
                Getter = static obj => ((Earthquake)obj).EarthquakeNo,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EarthquakeNo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Earthquake).GetProperty("EarthquakeNo", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(int), Type.EmptyTypes, modifiers: null),
            };

            // JsonPropertyName is null, so the JSON name is the CLR name "EarthquakeNo" unless the
            // options' naming policy changes it.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<int>(options, info0);

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Earthquake),
                Converter = null,
                Getter = static obj => ((Earthquake)obj).ReportImageURI,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportImageURI",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Earthquake).GetProperty("ReportImageURI", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(string), Type.EmptyTypes, modifiers: null),
            };

            // Marking get and set as non-nullable lets the serializer reject a null for
            // ReportImageURI when the options enforce nullability annotations.
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            var info2 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Earthquake),
                Converter = null,
                Getter = static obj => ((Earthquake)obj).ReportRemark,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportRemark",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Earthquake).GetProperty("ReportRemark", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(string), Type.EmptyTypes, modifiers: null),
            };

            // Same non-nullable marking as ReportImageURI, applied to ReportRemark.
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;

            var info3 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Earthquake),
                Converter = null,
                Getter = static obj => ((Earthquake)obj).ShakemapImageURI,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ShakemapImageURI",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Earthquake).GetProperty("ShakemapImageURI", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(string), Type.EmptyTypes, modifiers: null),
            };

            // ShakemapImageURI is the only string created as string? and left without the
            // non-nullable flags, matching its constructor parameter, which is also the only one
            // marked IsNullable.
            properties[3] = JsonMetadataServices.CreatePropertyInfo<string?>(options, info3);

            var info4 = new JsonPropertyInfoValues<EarthquakeInfo>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Earthquake),
                Converter = null,
                Getter = static obj => ((Earthquake)obj).EarthquakeInfo,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EarthquakeInfo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Earthquake).GetProperty("EarthquakeInfo", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(EarthquakeInfo), Type.EmptyTypes, modifiers: null),
            };

            // The nested EarthquakeInfo object is treated as required to be non-null in both
            // directions.
            properties[4] = JsonMetadataServices.CreatePropertyInfo<EarthquakeInfo>(options, info4);
            properties[4].IsGetNullable = false;
            properties[4].IsSetNullable = false;

            var info5 = new JsonPropertyInfoValues<Intensity>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Earthquake),
                Converter = null,
                Getter = static obj => ((Earthquake)obj).Intensity,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Intensity",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Earthquake).GetProperty("Intensity", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(Intensity), Type.EmptyTypes, modifiers: null),
            };

            // Intensity is likewise marked non-nullable for reading and writing.
            properties[5] = JsonMetadataServices.CreatePropertyInfo<Intensity>(options, info5);
            properties[5].IsGetNullable = false;
            properties[5].IsSetNullable = false;

            // From here on the getters cast the instance to CWAReport rather than Earthquake, so
            // these four properties are read through that type.
            var info6 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(CWAReport),
                Converter = null,
                Getter = static obj => ((CWAReport)obj).ReportType,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportType",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(CWAReport).GetProperty("ReportType", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(string), Type.EmptyTypes, modifiers: null),
            };

            // ReportType, ReportColor, ReportContent and Web all follow the same non-nullable
            // marking as the Earthquake strings.
            properties[6] = JsonMetadataServices.CreatePropertyInfo<string>(options, info6);
            properties[6].IsGetNullable = false;
            properties[6].IsSetNullable = false;

            var info7 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(CWAReport),
                Converter = null,
                Getter = static obj => ((CWAReport)obj).ReportColor,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportColor",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(CWAReport).GetProperty("ReportColor", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(string), Type.EmptyTypes, modifiers: null),
            };

            properties[7] = JsonMetadataServices.CreatePropertyInfo<string>(options, info7);
            properties[7].IsGetNullable = false;
            properties[7].IsSetNullable = false;

            var info8 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(CWAReport),
                Converter = null,
                Getter = static obj => ((CWAReport)obj).ReportContent,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportContent",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(CWAReport).GetProperty("ReportContent", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(string), Type.EmptyTypes, modifiers: null),
            };

            properties[8] = JsonMetadataServices.CreatePropertyInfo<string>(options, info8);
            properties[8].IsGetNullable = false;
            properties[8].IsSetNullable = false;

            var info9 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(CWAReport),
                Converter = null,
                Getter = static obj => ((CWAReport)obj).Web,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Web",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(CWAReport).GetProperty("Web", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, binder: null, typeof(string), Type.EmptyTypes, modifiers: null),
            };

            properties[9] = JsonMetadataServices.CreatePropertyInfo<string>(options, info9);
            properties[9].IsGetNullable = false;
            properties[9].IsSetNullable = false;

            // The returned array's order fixes the property order the serializer sees; the
            // constructor parameter order is separate and differs from it.
            return properties;
        }

        /// <summary>
        /// Writes one Earthquake straight to the writer without consulting the property metadata,
        /// so the names written and their order come only from the calls below.
        /// </summary>
        private void EarthquakeSerializeHandler(Utf8JsonWriter writer, Earthquake? value)
        {
            // A null reference becomes the JSON literal null instead of an object, which is also
            // what an array holding a null element produces.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            // EarthquakeNo is written as a JSON number, e.g. 114001 becomes "EarthquakeNo":114001
            // with no quotes.
            writer.WriteNumber(PropName_EarthquakeNo, value.EarthquakeNo);
            writer.WriteString(PropName_ReportImageURI, value.ReportImageURI);
            writer.WriteString(PropName_ReportRemark, value.ReportRemark);
            // Utf8JsonWriter.WriteString with a null string writes the JSON literal null, so a
            // missing ShakemapImageURI appears as "ShakemapImageURI":null rather than being
            // omitted.
            writer.WriteString(PropName_ShakemapImageURI, value.ShakemapImageURI);

            // The property name must be written first because the nested handler emits only the
            // value, either a JSON object or null.
            writer.WritePropertyName(PropName_EarthquakeInfo);
            EarthquakeInfoSerializeHandler(writer, value.EarthquakeInfo);

            // Same split for Intensity: name here, value from its own handler.
            writer.WritePropertyName(PropName_Intensity);
            IntensitySerializeHandler(writer, value.Intensity);

            // The CWAReport strings come last, matching indices 6 to 9 of the property array
            // rather than the constructor order.
            writer.WriteString(PropName_ReportType, value.ReportType);
            writer.WriteString(PropName_ReportColor, value.ReportColor);
            writer.WriteString(PropName_ReportContent, value.ReportContent);
            writer.WriteString(PropName_Web, value.Web);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes the constructor's ten parameters by name, type and position; the deserializer
        /// matches incoming JSON properties to these names and places each value at its Position in
        /// the args array. For example, a JSON "Web" value goes to args[6] and a JSON
        /// "ShakemapImageURI" value to args[7].
        /// </summary>
        private static JsonParameterInfoValues[] EarthquakeCtorParamInit() => [
            new()
            {
                // HasDefaultValue is false on every parameter, so none has a declared default to
                // fall back on when its JSON property is absent.
                Name = "EarthquakeNo",
                ParameterType = typeof(int),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "ReportType",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "ReportColor",
                ParameterType = typeof(string),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "ReportContent",
                ParameterType = typeof(string),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "ReportImageURI",
                ParameterType = typeof(string),
                Position = 4,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "ReportRemark",
                ParameterType = typeof(string),
                Position = 5,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "Web",
                ParameterType = typeof(string),
                Position = 6,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "ShakemapImageURI",
                ParameterType = typeof(string),
                Position = 7,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = true
            },
            new()
            {
                Name = "EarthquakeInfo",
                ParameterType = typeof(EarthquakeInfo),
                Position = 8,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new()
            {
                Name = "Intensity",
                ParameterType = typeof(Intensity),
                Position = 9,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            }
        ];

        /// <summary>
        /// The first access asks Options for the Earthquake[] type info and stores it in the
        /// backing field; later accesses return the stored instance without another lookup.
        /// </summary>
        public JsonTypeInfo<Earthquake[]> EarthquakeArray => _EarthquakeArray ?? (_EarthquakeArray = (JsonTypeInfo<Earthquake[]>)Options.GetTypeInfo(typeof(Earthquake[])));

        /// <summary>
        /// Mirrors Create_Earthquake for arrays: a runtime converter wins, otherwise array metadata
        /// with a direct serialize handler is built.
        /// </summary>
        private JsonTypeInfo<Earthquake[]> Create_EarthquakeArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<Earthquake[]>(options, out JsonTypeInfo<Earthquake[]> arrayInfo))
            {
                // ObjectCreator is null for the array; CreateArrayInfo supplies array construction
                // during deserialization, using the Earthquake element metadata.
                JsonCollectionInfoValues<Earthquake[]> arrayInfoValues = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = EarthquakeArraySerializeHandler
                };

                // The element type is given as Earthquake, and element reading goes through the
                // Earthquake type info described above.
                arrayInfo = JsonMetadataServices.CreateArrayInfo<Earthquake>(options, arrayInfoValues);
                // Null NumberHandling leaves number handling for the array to the options.
                arrayInfo.NumberHandling = null;
            }

            // Stamps this context as the producing resolver on either branch, as for the
            // single-object type info.
            arrayInfo.OriginatingResolver = this;
            return arrayInfo;
        }

        /// <summary>
        /// Writes the array by calling EarthquakeSerializeHandler for each element, so element
        /// output is the same as for a lone Earthquake.
        /// </summary>
        private void EarthquakeArraySerializeHandler(Utf8JsonWriter writer, Earthquake[]? value)
        {
            // A null array becomes JSON null, distinct from an empty array.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // An empty array skips the loop and writes [] here and at the end.
            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                // Each element is written in index order; a null element becomes null, e.g. two
                // entries where the second is null give [{...},null].
                EarthquakeSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Lazily fetched and cached the same way as EarthquakeArray, but for the nested
        /// EarthquakeInfo type.
        /// </summary>
        public JsonTypeInfo<EarthquakeInfo> EarthquakeInfo => _EarthquakeInfo ?? (_EarthquakeInfo = (JsonTypeInfo<EarthquakeInfo>)Options.GetTypeInfo(typeof(EarthquakeInfo)));
    }
}
