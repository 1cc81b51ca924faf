/*
 * Supplies System.Text.Json metadata for four tsunami model types: the wave record, the station
 * record, the station array and a validity-time record. The wave record holds an array of warning
 * areas and an array of stations. Each Create_ method first asks the runtime-converter check for a
 * type info. If it gets none, the method builds one from a property list, a constructor parameter
 * list and a direct write handler. Both branches then mark this context as the type info's origin.
 * Reading goes only through constructors, because every property setter throws. Writing flows from
 * the wave handler into the station array handler and then the per-station handler.
 */
using Pellaren.EEW.CWA;
using Pellaren.EEW.CWAOpenData.Model;
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.CWAOpenData {
	internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver {
		/// <summary>
		/// Builds the wave record's metadata. ObjectCreator is null and both property setters
		/// throw, so the reader can produce a TsunamiWave only through its two-argument
		/// constructor.
		/// </summary>
		private JsonTypeInfo<TsunamiWave> Create_TsunamiWave(JsonSerializerOptions options) {
			// When the runtime-converter check yields a type info for TsunamiWave, that type info
			// is used as is, and none of the object metadata below is built.
			if (!TryGetTypeInfoForRuntimeCustomConverter<TsunamiWave>(options, out JsonTypeInfo<TsunamiWave> jsonTypeInfo)) {
				// The reader fills args by the constructor parameter Position from
				// TsunamiWaveCtorParamInit. So args[0] must be the warning areas and args[1] the
				// stations, and reordering one list without the other makes these casts fail.
				JsonObjectInfoValues<TsunamiWave> objectInfo = new JsonObjectInfoValues<TsunamiWave> {
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = args => new TsunamiWave(((WarningArea[])args[0]), ((TsuStation[])args[1])),
					PropertyMetadataInitializer = _ => TsunamiWavePropInit(options),
					ConstructorParameterMetadataInitializer = TsunamiWaveCtorParamInit,
					ConstructorAttributeProviderFactory = () => typeof(TsunamiWave).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [typeof(WarningArea[]), typeof(TsuStation[])], null),
					SerializeHandler = TsunamiWaveSerializeHandler
				};
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<TsunamiWave>(options, objectInfo);
				// Null leaves number handling to the options instead of overriding it for this
				// type.
				jsonTypeInfo.NumberHandling = null;
			}
			// This runs on both branches, so a type info from the converter check also reports
			// this context as its origin.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// The C# names are plural but the JSON keys are singular. The array under "WarningArea"
		/// fills the WarningAreas property, and the library links that property to the constructor
		/// parameter with the same C# name, not the JSON name.
		/// </summary>
		private static JsonPropertyInfo[] TsunamiWavePropInit(JsonSerializerOptions options) {
			JsonPropertyInfo[] properties = new JsonPropertyInfo[2];
			JsonPropertyInfoValues<WarningArea[]> info0 = new JsonPropertyInfoValues<WarningArea[]> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsunamiWave),
				Converter = null,
				Getter = obj => ((TsunamiWave)obj).WarningAreas,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "WarningAreas",
				JsonPropertyName = "WarningArea",
				AttributeProviderFactory = () => typeof(TsunamiWave).GetProperty("WarningAreas", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(WarningArea[]), [], null)
			};
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			// Both directions are marked non-nullable, so options that respect nullable
			// annotations reject a null array here before it reaches the constructor.
			properties[0].IsGetNullable = false;
			properties[0].IsSetNullable = false;
			// This follows the shape of info0: the JSON key "TsuStation" maps to the TsuStations
			// property and to constructor parameter 1.
			JsonPropertyInfoValues<TsuStation[]> info1 = new JsonPropertyInfoValues<TsuStation[]> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsunamiWave),
				Converter = null,
				Getter = obj => ((TsunamiWave)obj).TsuStations,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "TsuStations",
				JsonPropertyName = "TsuStation",
				AttributeProviderFactory = () => typeof(TsunamiWave).GetProperty("TsuStations", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(TsuStation[]), [], null)
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			properties[1].IsGetNullable = false;
			properties[1].IsSetNullable = false;
			return properties;
		}
		/// <summary>
		/// Writes the wave record directly. A null record becomes JSON null; otherwise the handler
		/// writes an object with the warning-area key first and the station key second. Each array
		/// is written by its own handler, so how a null or empty array appears depends on that
		/// handler.
		/// </summary>
		private void TsunamiWaveSerializeHandler(Utf8JsonWriter writer, TsunamiWave value) {
			if (value == null) {
				writer.WriteNullValue();
				return;
			}
			writer.WriteStartObject();
			writer.WritePropertyName(PropName_WarningArea);
			WarningAreaArraySerializeHandler(writer, value.WarningAreas);
			writer.WritePropertyName(PropName_TsuStation);
			TsuStationArraySerializeHandler(writer, value.TsuStations);
			writer.WriteEndObject();
		}
		/// <summary>
		/// These positions must match both the casts in the parameterized creator above and the
		/// real constructor signature. No default value is declared for either array, so the
		/// constructor gets only what the JSON supplies.
		/// </summary>
		private static JsonParameterInfoValues[] TsunamiWaveCtorParamInit() => [
			new JsonParameterInfoValues {
				// The name is the C# property name, which links this parameter to the property
				// whose JSON key is "WarningArea".
				Name = "WarningAreas",
				ParameterType = typeof(WarningArea[]),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			},
			new JsonParameterInfoValues {
				Name = "TsuStations",
				ParameterType = typeof(TsuStation[]),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			}
		];
		/// <summary>
		/// Builds the station record's metadata through the same steps as the wave record, but with
		/// a seven-argument constructor.
		/// </summary>
		private JsonTypeInfo<TsuStation> Create_TsuStation(JsonSerializerOptions options) {
			// A type info from the converter check replaces all the station metadata below.
			if (!TryGetTypeInfoForRuntimeCustomConverter<TsuStation>(options, out JsonTypeInfo<TsuStation> jsonTypeInfo)) {
				JsonObjectInfoValues<TsuStation> objectInfo = new JsonObjectInfoValues<TsuStation> {
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = args => new TsuStation(((DateTimeOffset)args[0]), ((string)args[1]), ((string)args[2]), ((string)args[3]), ((float)args[4]), ((float)args[5]), ((string)args[6])),
					PropertyMetadataInitializer = _ => TsuStationPropInit(options),
					ConstructorParameterMetadataInitializer = TsuStationCtorParamInit,
					ConstructorAttributeProviderFactory = () => typeof(TsuStation).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [typeof(DateTimeOffset), typeof(string), typeof(string), typeof(string), typeof(float), typeof(float), typeof(string)], null),
					SerializeHandler = TsuStationSerializeHandler
				};
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<TsuStation>(options, objectInfo);
				jsonTypeInfo.NumberHandling = null;
			}
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// No station member sets a JSON name, so its keys come from the C# names after any naming
		/// policy in the options. Only the four string members get nullability flags;
		/// DateTimeOffset and the two floats are value types and cannot hold null.
		/// </summary>
		private static JsonPropertyInfo[] TsuStationPropInit(JsonSerializerOptions options) {
			JsonPropertyInfo[] properties = new JsonPropertyInfo[7];
			// Property index i here, Position i in TsuStationCtorParamInit and args[i] in the
			// creator all refer to the same member. For example, index 4 is the latitude, which
			// the creator casts to float from args[4].
			JsonPropertyInfoValues<DateTimeOffset> info0 = new JsonPropertyInfoValues<DateTimeOffset> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsuStation),
				Converter = null,
				Getter = obj => ((TsuStation)obj).ArrivalTime,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ArrivalTime",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(TsuStation).GetProperty("ArrivalTime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(DateTimeOffset), [], null)
			};
			// No nullability flags are set here because a DateTimeOffset value cannot be null.
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			JsonPropertyInfoValues<string> info1 = new JsonPropertyInfoValues<string> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsuStation),
				Converter = null,
				Getter = obj => ((TsuStation)obj).InfoStatus,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "InfoStatus",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(TsuStation).GetProperty("InfoStatus", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(string), [], null)
			};
			// Marked non-nullable in both directions, like the other string members.
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			properties[1].IsGetNullable = false;
			properties[1].IsSetNullable = false;
			JsonPropertyInfoValues<string> info2 = new JsonPropertyInfoValues<string> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsuStation),
				Converter = null,
				Getter = obj => ((TsuStation)obj).StationID,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "StationID",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(TsuStation).GetProperty("StationID", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(string), [], null)
			};
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
			properties[2].IsGetNullable = false;
			properties[2].IsSetNullable = false;
			JsonPropertyInfoValues<string> info3 = new JsonPropertyInfoValues<string> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsuStation),
				Converter = null,
				Getter = obj => ((TsuStation)obj).StationName,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "StationName",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(TsuStation).GetProperty("StationName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(string), [], null)
			};
			properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);
			properties[3].IsGetNullable = false;
			properties[3].IsSetNullable = false;
			// The reader stores latitude as a single-precision float, so a JSON value such as
			// 24.123456789 keeps only about seven significant digits.
			JsonPropertyInfoValues<float> info4 = new JsonPropertyInfoValues<float> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsuStation),
				Converter = null,
				Getter = obj => ((TsuStation)obj).StationLatitude,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "StationLatitude",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(TsuStation).GetProperty("StationLatitude", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(float), [], null)
			};
			properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);
			JsonPropertyInfoValues<float> info5 = new JsonPropertyInfoValues<float> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsuStation),
				Converter = null,
				Getter = obj => ((TsuStation)obj).StationLongitude,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "StationLongitude",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(TsuStation).GetProperty("StationLongitude", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(float), [], null)
			};
			properties[5] = JsonMetadataServices.CreatePropertyInfo(options, info5);
			// WaveHeight is a string, not a number, so it is read and written as JSON text with no
			// numeric range or parsing.
			JsonPropertyInfoValues<string> info6 = new JsonPropertyInfoValues<string> {
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(TsuStation),
				Converter = null,
				Getter = obj => ((TsuStation)obj).WaveHeight,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "WaveHeight",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(TsuStation).GetProperty("WaveHeight", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(string), [], null)
			};
			properties[6] = JsonMetadataServices.CreatePropertyInfo(options, info6);
			properties[6].IsGetNullable = false;
			properties[6].IsSetNullable = false;
			return properties;
		}
		/// <summary>
		/// Writes one station as an object whose members follow the same order as the property
		/// array. A null station becomes JSON null, which the array handler relies on for null
		/// elements.
		/// </summary>
		private void TsuStationSerializeHandler(Utf8JsonWriter writer, TsuStation value) {
			if (value == null) {
				writer.WriteNullValue();
				return;
			}
			writer.WriteStartObject();
			// Utf8JsonWriter writes a DateTimeOffset as an ISO 8601 string that keeps its offset.
			writer.WriteString(PropName_ArrivalTime, value.ArrivalTime);
			// For a null string, WriteString emits a JSON null value rather than throwing.
			writer.WriteString(PropName_InfoStatus, value.InfoStatus);
			writer.WriteString(PropName_StationID, value.StationID);
			writer.WriteString(PropName_StationName, value.StationName);
			// Latitude and longitude are written as JSON numbers through the float overload.
			writer.WriteNumber(PropName_StationLatitude, value.StationLatitude);
			writer.WriteNumber(PropName_StationLongitude, value.StationLongitude);
			// The wave height goes out as a JSON string, matching its string type in the metadata
			// above.
			writer.WriteString(PropName_WaveHeight, value.WaveHeight);
			writer.WriteEndObject();
		}
		/// <summary>
		/// Positions 0 to 6 must line up with the args casts in the station creator: DateTimeOffset
		/// first, then three strings, two floats and a final string.
		/// </summary>
		private static JsonParameterInfoValues[] TsuStationCtorParamInit() => [
			new JsonParameterInfoValues {
				// The name matches the C# property ArrivalTime, which links the constructor
				// argument to that property's JSON key.
				Name = "ArrivalTime",
				ParameterType = typeof(DateTimeOffset),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			},
			new JsonParameterInfoValues {
				Name = "InfoStatus",
				ParameterType = typeof(string),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			},
			new JsonParameterInfoValues {
				Name = "StationID",
				ParameterType = typeof(string),
				Position = 2,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			},
			new JsonParameterInfoValues {
				Name = "StationName",
				ParameterType = typeof(string),
				Position = 3,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			},
			new JsonParameterInfoValues {
				Name = "StationLatitude",
				ParameterType = typeof(float),
				Position = 4,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			},
			new JsonParameterInfoValues {
				Name = "StationLongitude",
				ParameterType = typeof(float),
				Position = 5,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			},
			new JsonParameterInfoValues {
				Name = "WaveHeight",
				ParameterType = typeof(string),
				Position = 6,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false
			}
		];
		/// <summary>
		/// There is no object creator because the library builds the array itself from the elements
		/// it reads.
		/// </summary>
		private JsonTypeInfo<TsuStation[]> Create_TsuStationArray(JsonSerializerOptions options) {
			if (!TryGetTypeInfoForRuntimeCustomConverter<TsuStation[]>(options, out JsonTypeInfo<TsuStation[]> jsonTypeInfo)) {
				JsonCollectionInfoValues<TsuStation[]> collectionInfo = new JsonCollectionInfoValues<TsuStation[]> {
					ObjectCreator = null,
					SerializeHandler = TsuStationArraySerializeHandler
				};
				// Only the element type TsuStation is passed; each element is read and written
				// through the station metadata built above.
				jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<TsuStation>(options, collectionInfo);
				jsonTypeInfo.NumberHandling = null;
			}
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// A null array becomes JSON null and an empty array becomes []. Two stations produce
		/// [{…},{…}], and a null element appears as null in its slot because
		/// TsuStationSerializeHandler writes null for it.
		/// </summary>
		private void TsuStationArraySerializeHandler(Utf8JsonWriter writer, TsuStation[] value) {
			if (value == null) {
				writer.WriteNullValue();
				return;
			}
			writer.WriteStartArray();
			for (int i = 0; i < value.Length; i++) {
				TsuStationSerializeHandler(writer, value[i]);
			}
			writer.WriteEndArray();
		}
		/// <summary>
		/// Builds the validity-time record's metadata the same way as the other records. Its only
		/// constructor argument is a DateTimeOffset taken from args[0].
		/// </summary>
		private JsonTypeInfo<ValidTime> Create_ValidTime(JsonSerializerOptions options) {
			if (!TryGetTypeInfoForRuntimeCustomConverter<ValidTime>(options, out JsonTypeInfo<ValidTime> jsonTypeInfo)) {
				JsonObjectInfoValues<ValidTime> objectInfo = new JsonObjectInfoValues<ValidTime> {
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = args => new ValidTime(((DateTimeOffset)args[0])),
					PropertyMetadataInitializer = _ => ValidTimePropInit(options),
					ConstructorParameterMetadataInitializer = ValidTimeCtorParamInit,
					ConstructorAttributeProviderFactory = () => typeof(ValidTime).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [typeof(DateTimeOffset)], null),
					SerializeHandler = ValidTimeSerializeHandler
				};
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<ValidTime>(options, objectInfo);
				jsonTypeInfo.NumberHandling = null;
			}
			// As in the other Create_ methods, the origin is set even when the converter check
			// supplied the type info.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
	}
}
