/*
 * Supplies System.Text.Json metadata for the Earthquake report type, for Earthquake arrays and for
 * EarthquakeInfo, inside a serializer context rooted at CWAResult that registers
 * NonstandardDateTimeJsonConverter for DateTimeOffset values. Reading runs through constructor
 * parameters, because every property setter here throws; each value must arrive as a constructor
 * argument. Writing runs through handlers that emit the members one by one in a fixed order. The
 * property list, the constructor parameter list and the serialize handler each name the same
 * twelve Earthquake members, so all three must change together when a member is added, removed or
 * renamed.
 */
#pragma warning disable CS8981
using System;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.CWAOpenData {
	[JsonSerializable(typeof(Model.CWAResult))]
	[JsonSourceGenerationOptions(Converters = [typeof(NonstandardDateTimeJsonConverter)])]
	sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver {
		/// <summary>
		/// Builds the twelve property descriptors that the serializer uses to read and name
		/// Earthquake's members. The array order matches the order that EarthquakeSerializeHandler
		/// writes, which keeps the metadata path and the handler path producing the same JSON
		/// shape. Deserialization still cannot assign through these descriptors, because every
		/// Setter throws; values reach the object only through the parameters in
		/// EarthquakeCtorParamInit, which the library matches to these properties by name.
		/// </summary>
		private static JsonPropertyInfo[] EarthquakePropInit(JsonSerializerOptions options)
		{
			// Slots 0 to 5 hold members declared on Earthquake itself. Slots 6 to 11 hold members
			// whose DeclaringType is CWAReport and whose getters cast to CWAReport, so an
			// Earthquake instance must be usable as a CWAReport for those getters to work.
			JsonPropertyInfo[] properties = new JsonPropertyInfo[12];

			// EarthquakeNo is an int, so no nullability flags follow it. Its Setter, like every
			// Setter below, throws InvalidOperationException because the member is init-only. Any
			// attempt to fill it after construction fails; it can only be set as constructor
			// parameter 0.
			var info0 = new JsonPropertyInfoValues<int>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Earthquake)obj).EarthquakeNo,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "EarthquakeNo",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake).GetProperty("EarthquakeNo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(int), [], null)
			};
			// CreatePropertyInfo binds the values to these options. The returned object is the one
			// whose nullability flags are adjusted afterwards for reference-typed members.
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

			var info1 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Earthquake)obj).ReportImageURI,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ReportImageURI",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake).GetProperty("ReportImageURI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(string), [], null)
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			// Marking the getter and setter as non-nullable lets the serializer reject a null
			// ReportImageURI when the options enable nullable-annotation checks. Without those
			// checks, the flags have no effect on output.
			properties[1].IsGetNullable = false;
			properties[1].IsSetNullable = false;

			var info2 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Earthquake)obj).ReportRemark,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ReportRemark",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake).GetProperty("ReportRemark", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(string), [], null)
			};
			// ReportRemark gets the same non-nullable marking as ReportImageURI.
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
			properties[2].IsGetNullable = false;
			properties[2].IsSetNullable = false;

			var info3 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Earthquake)obj).ShakemapImageURI,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ShakemapImageURI",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake).GetProperty("ShakemapImageURI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(string), [], null)
			};
			// ShakemapImageURI is the only reference-typed member left without the non-nullable
			// flags. This matches its constructor parameter, the only one with IsNullable set, so
			// a missing or null shakemap link is accepted in both directions.
			properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

			// EarthquakeInfo is a nested object. Its descriptor only exposes the getter; the
			// nested content is shaped by the type info from Create_EarthquakeInfo.
			var info4 = new JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Earthquake)obj).EarthquakeInfo,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "EarthquakeInfo",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake).GetProperty("EarthquakeInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo), [], null)
			};
			// The nested EarthquakeInfo is declared non-nullable in both directions.
			properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);
			properties[4].IsGetNullable = false;
			properties[4].IsSetNullable = false;

			// Intensity is another nested object, read through its own getter and written by
			// IntensitySerializeHandler in the fast path.
			var info5 = new JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.Intensity>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Earthquake)obj).Intensity,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Intensity",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Earthquake).GetProperty("Intensity", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(global::Pellaren.EEW.CWAOpenData.Model.Intensity), [], null)
			};
			// Intensity gets the same non-nullable marking as the other nested objects.
			properties[5] = JsonMetadataServices.CreatePropertyInfo(options, info5);
			properties[5].IsGetNullable = false;
			properties[5].IsSetNullable = false;

			// From here on, the members are declared on CWAReport. The getter casts the Earthquake
			// instance to CWAReport before reading ReportType.
			var info6 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).ReportType,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ReportType",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("ReportType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(string), [], null)
			};
			// ReportType is non-nullable. The same pattern repeats for ReportColor and
			// ReportContent.
			properties[6] = JsonMetadataServices.CreatePropertyInfo(options, info6);
			properties[6].IsGetNullable = false;
			properties[6].IsSetNullable = false;

			var info7 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).ReportColor,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ReportColor",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("ReportColor", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(string), [], null)
			};
			properties[7] = JsonMetadataServices.CreatePropertyInfo(options, info7);
			properties[7].IsGetNullable = false;
			properties[7].IsSetNullable = false;

			var info8 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).ReportContent,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ReportContent",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("ReportContent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(string), [], null)
			};
			properties[8] = JsonMetadataServices.CreatePropertyInfo(options, info8);
			properties[8].IsGetNullable = false;
			properties[8].IsSetNullable = false;

			// IssueTime leaves Converter null at the property level, so its converter comes from
			// the options. Those options carry the NonstandardDateTimeJsonConverter registered on
			// this context for DateTimeOffset.
			var info9 = new JsonPropertyInfoValues<DateTimeOffset>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).IssueTime,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "IssueTime",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("IssueTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(DateTimeOffset), [], null)
			};
			// DateTimeOffset is a value type, so IssueTime needs no nullability flags, as with
			// EarthquakeNo.
			properties[9] = JsonMetadataServices.CreatePropertyInfo(options, info9);

			// ValidTime is a nested object declared on CWAReport and written by
			// ValidTimeSerializeHandler in the fast path.
			var info10 = new JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.ValidTime>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).ValidTime,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ValidTime",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("ValidTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(global::Pellaren.EEW.CWAOpenData.Model.ValidTime), [], null)
			};
			properties[10] = JsonMetadataServices.CreatePropertyInfo(options, info10);
			properties[10].IsGetNullable = false;
			properties[10].IsSetNullable = false;

			// Web is the last member and fills slot 11, so the array is full with no unused
			// entries.
			var info11 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).Web,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Web",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("Web", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, typeof(string), [], null)
			};
			properties[11] = JsonMetadataServices.CreatePropertyInfo(options, info11);
			properties[11].IsGetNullable = false;
			properties[11].IsSetNullable = false;

			// The caller receives all twelve descriptors; none of the slots is left null.
			return properties;
		}
		/// <summary>
		/// Writes one Earthquake as a JSON object without reflection. The property order matches
		/// EarthquakePropInit: the six Earthquake members come first, then the six CWAReport
		/// members.
		/// </summary>
		private void EarthquakeSerializeHandler(Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.Earthquake value)
		{
			// A null Earthquake, including a null element of an Earthquake array, becomes the JSON
			// literal null instead of an object.
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			// Every property written after this belongs to the one object, which is closed at the
			// end of the method.
			writer.WriteStartObject();

			// EarthquakeNo is written as a JSON number; the other scalar members are written as
			// JSON strings.
			writer.WriteNumber(PropName_EarthquakeNo, value.EarthquakeNo);
			writer.WriteString(PropName_ReportImageURI, value.ReportImageURI);
			writer.WriteString(PropName_ReportRemark, value.ReportRemark);
			// A null ShakemapImageURI is written as JSON null instead of a string, because the
			// writer's string overload emits null for a null value.
			writer.WriteString(PropName_ShakemapImageURI, value.ShakemapImageURI);
			// For a nested object, the property name must be written first; the nested handler
			// then writes only the value that belongs to that name.
			writer.WritePropertyName(PropName_EarthquakeInfo);
			EarthquakeInfoSerializeHandler(writer, value.EarthquakeInfo);
			writer.WritePropertyName(PropName_Intensity);
			IntensitySerializeHandler(writer, value.Intensity);
			// The CWAReport members start here, in the same order as slots 6 to 11 of the property
			// array.
			writer.WriteString(PropName_ReportType, value.ReportType);
			writer.WriteString(PropName_ReportColor, value.ReportColor);
			writer.WriteString(PropName_ReportContent, value.ReportContent);
			writer.WriteString(PropName_IssueTime, value.IssueTime);
			// ValidTime follows the same two-step pattern: the name is written here, and the value
			// is written by its own handler.
			writer.WritePropertyName(PropName_ValidTime);
			ValidTimeSerializeHandler(writer, value.ValidTime);
			writer.WriteString(PropName_Web, value.Web);
			// The object is closed only after all twelve members, so a failure in a nested handler
			// leaves the object unclosed.
			writer.WriteEndObject();
		}
		/// <summary>
		/// Describes the twelve constructor parameters that deserialization passes to Earthquake's
		/// constructor. Position is the index into the argument array that the constructor creator
		/// reads, so it must follow the constructor's own parameter order, not the property order.
		/// For example, ShakemapImageURI is property slot 3 but constructor Position 9, and
		/// Intensity is property slot 5 but Position 11. No parameter has a default value.
		/// </summary>
		private static JsonParameterInfoValues[] EarthquakeCtorParamInit() => new JsonParameterInfoValues[]
		{
			// Initialize a JsonParameterInfoValues for parameter 'EarthquakeNo' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				// The library matches each Name to a JSON property, which is how the init-only
				// values get in despite the throwing setters. IsNullable is false for every
				// parameter except ShakemapImageURI.
				Name = "EarthquakeNo",
				ParameterType = typeof(int),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'ReportType' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "ReportType",
				ParameterType = typeof(string),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'ReportColor' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "ReportColor",
				ParameterType = typeof(string),
				Position = 2,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'ReportContent' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "ReportContent",
				ParameterType = typeof(string),
				Position = 3,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'ReportImageURI' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "ReportImageURI",
				ParameterType = typeof(string),
				Position = 4,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'ReportRemark' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "ReportRemark",
				ParameterType = typeof(string),
				Position = 5,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'IssueTime' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "IssueTime",
				ParameterType = typeof(DateTimeOffset),
				Position = 6,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'ValidTime' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "ValidTime",
				ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.ValidTime),
				Position = 7,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'Web' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "Web",
				ParameterType = typeof(string),
				Position = 8,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'ShakemapImageURI' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "ShakemapImageURI",
				ParameterType = typeof(string),
				Position = 9,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = true,
			},
			// Initialize a JsonParameterInfoValues for parameter 'EarthquakeInfo' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "EarthquakeInfo",
				ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
				Position = 10,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			// Initialize a JsonParameterInfoValues for parameter 'Intensity' on type 'Pellaren.EEW.CWAOpenData.Model.Earthquake'
			new()
			{
				Name = "Intensity",
				ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Intensity),
				Position = 11,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
		};
		/// <summary>
		/// Returns the type info for Earthquake[], either from a runtime custom converter found in
		/// the options or from array metadata that writes elements through
		/// EarthquakeSerializeHandler.
		/// </summary>
		private JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Earthquake[]> Create_EarthquakeArray(JsonSerializerOptions options)
		{
			JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Earthquake[]> objectInfo;
			// When the options already hold a converter for Earthquake[], that converter wins, and
			// the metadata below is not built.
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.Earthquake[]>(options, out objectInfo))
			{
				// ObjectCreator stays null because the library builds arrays itself when reading;
				// the context only supplies the write handler.
				var info = new JsonCollectionInfoValues<global::Pellaren.EEW.CWAOpenData.Model.Earthquake[]>
				{
					ObjectCreator = null,
					SerializeHandler = EarthquakeArraySerializeHandler
				};

				// CreateArrayInfo takes the element type, Earthquake, so element reads resolve
				// through Earthquake's own type info.
				objectInfo = JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.CWAOpenData.Model.Earthquake>(options, info);
				// NumberHandling is reset to the default, so numbers inside the array are not read
				// from or written as quoted strings.
				objectInfo.NumberHandling = default;
			}
			// Both branches record this context as the resolver that produced the info, including
			// when a runtime converter was found.
			objectInfo.OriginatingResolver = this;
			return objectInfo;
		}
		/// <summary>
		/// Writes an Earthquake array as a JSON array. A null array becomes JSON null, and an empty
		/// array becomes an empty JSON array.
		/// </summary>
		private void EarthquakeArraySerializeHandler(Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.Earthquake[] value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			writer.WriteStartArray();
			// Each element goes through EarthquakeSerializeHandler, so a null element becomes null
			// inside the array; for example, two reports and one null element produce a three-item
			// array.
			for (int i = 0; i < value.Length; i++)
				EarthquakeSerializeHandler(writer, value[i]);
			writer.WriteEndArray();
		}
		/// <summary>
		/// Returns the type info for EarthquakeInfo. It is built around a five-argument
		/// constructor, because the type is created from constructor arguments, not through a
		/// parameterless constructor.
		/// </summary>
		private JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo> Create_EarthquakeInfo(JsonSerializerOptions options)
		{
			JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo> objectInfo;
			// As with the array, a runtime custom converter found in the options replaces the
			// metadata built below.
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>(options, out objectInfo))
			{
				var info = new JsonObjectInfoValues<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>
				{
					// The creator unboxes the arguments by index, so the casts must match
					// EarthquakeInfoCtorParamInit's positions exactly. Index 0 must be a
					// DateTimeOffset, 1 a string, 2 a float, 3 an Epicenter and 4 an
					// EarthquakeMagnitude. Unboxing a boxed double at index 2 as a float would
					// throw InvalidCastException. The attribute factory below looks up the same
					// five-type constructor signature through reflection.
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo((DateTimeOffset)args[0], (string)args[1], (float)args[2], (global::Pellaren.EEW.CWAOpenData.Model.Epicenter)args[3], (global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude)args[4]),
					PropertyMetadataInitializer = _ => EarthquakeInfoPropInit(options),
					ConstructorParameterMetadataInitializer = EarthquakeInfoCtorParamInit,
					ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, [typeof(DateTimeOffset), typeof(string), typeof(float), typeof(global::Pellaren.EEW.CWAOpenData.Model.Epicenter), typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeMagnitude)], null),
					SerializeHandler = EarthquakeInfoSerializeHandler
				};

				// CreateObjectInfo combines the constructor creator, the property and parameter
				// initializers and the write handler into one descriptor for these options.
				objectInfo = JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>(options, info);
				// NumberHandling is reset to the default here too, matching the array info.
				objectInfo.NumberHandling = default;
			}
			// This context is recorded as the originating resolver whether the info came from a
			// runtime converter or from the metadata above.
			objectInfo.OriginatingResolver = this;
			return objectInfo;
		}
	}
}
