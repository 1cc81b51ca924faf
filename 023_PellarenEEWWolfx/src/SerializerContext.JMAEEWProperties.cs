#pragma warning disable CS8618
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver {
		/// <summary>
		/// Builds the metadata fresh on every call and hands the new array to the caller. The
		/// options argument is needed because CreatePropertyInfo binds each entry to those options,
		/// so the naming policy, converters and ignore rules in effect are those of this particular
		/// options instance.
		/// </summary>
		private static JsonPropertyInfo[] JMAEEWPropInit(JsonSerializerOptions options)
		{
			// The length must equal the number of slots filled below, because a slot left
			// unassigned would stay null. Each entry's index is its position in the property list
			// for JMAEEW, so OriginalText is listed first and ForecastAreas last.
			var properties = new JsonPropertyInfo[24];

			// Template shared by all 24 entries. The Getter casts the boxed object back to JMAEEW
			// and reads the property. A null JsonPropertyName means the JSON key is PropertyName
			// run through the options' naming policy: OriginalText stays OriginalText with no
			// policy and becomes originalText under camel case. AttributeProviderFactory looks the
			// PropertyInfo up lazily by name, exact type and no index parameters, so renaming the
			// property or changing its type without updating this lookup makes it find nothing.
			var info0 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).OriginalText,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "OriginalText",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("OriginalText", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
			};
			// CreatePropertyInfo combines the record with the options. Because Converter is null,
			// the converter for string is taken from the options or the context rather than fixed
			// here.
			properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
			// Marks the getter as non-nullable. When the options enforce nullable annotations,
			// writing a JMAEEW whose OriginalText is null fails instead of emitting JSON null.
			// EventId, HypocenterCode and MaxIntensity below do not get this flag, so a null in
			// those properties is accepted.
			properties[0].IsGetNullable = false;
			// Applies the same non-null rule to the incoming side of this entry, matching the get
			// side set just above.
			properties[0].IsSetNullable = false;

			// Type is a non-nullable enum, so it is always present in the output. Whether it
			// appears as a number or a name depends on the converter resolved for JMAEEWType,
			// since none is given here.
			var info1 = new JsonPropertyInfoValues<JMAEEWType>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).Type,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Type",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("Type", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWType), global::System.Array.Empty<global::System.Type>(), null),
			};
			// No nullability flags follow here, because for a value type such as this enum a null
			// can never be read from the getter.
			properties[1] = JsonMetadataServices.CreatePropertyInfo<JMAEEWType>(options, info1);

			// PublishingOffice and the Status entry after it follow the same pattern as Type:
			// non-nullable enums whose converter is chosen through the options.
			var info2 = new JsonPropertyInfoValues<JMAEEWPublishingOffice>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).PublishingOffice,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "PublishingOffice",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("PublishingOffice", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWPublishingOffice), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[2] = JsonMetadataServices.CreatePropertyInfo<JMAEEWPublishingOffice>(options, info2);

			var info3 = new JsonPropertyInfoValues<JMAEEWStatus>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).Status,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Status",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("Status", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWStatus), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[3] = JsonMetadataServices.CreatePropertyInfo<JMAEEWStatus>(options, info3);

			// DateTime and OriginTime are both plain DateTime values, so they always appear in the
			// output. With Converter null, their text form is whatever the DateTime converter in
			// the options produces, which by default is the ISO 8601 form.
			var info4 = new JsonPropertyInfoValues<global::System.DateTime>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).DateTime,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "DateTime",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("DateTime", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.DateTime), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[4] = JsonMetadataServices.CreatePropertyInfo<global::System.DateTime>(options, info4);

			// Like the previous entry this is a value type, so no nullability flags are set after
			// creation.
			var info5 = new JsonPropertyInfoValues<global::System.DateTime>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).OriginTime,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "OriginTime",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("OriginTime", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.DateTime), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[5] = JsonMetadataServices.CreatePropertyInfo<global::System.DateTime>(options, info5);

			// EventId is a string but, unlike OriginalText, receives no IsGetNullable flag after
			// creation. A null EventId is therefore written as JSON null, or left out when the
			// options ignore null values.
			var info6 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).EventId,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "EventId",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("EventId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[6] = JsonMetadataServices.CreatePropertyInfo<string>(options, info6);

			// From here the enum and number entries mostly use nullable types. An instance with no
			// value (HasValue false) produces JSON null unless the options' ignore condition drops
			// it, while a present value goes through the underlying enum's converter.
			var info7 = new JsonPropertyInfoValues<JMAEEWSerialType?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).SerialType,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "SerialType",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("SerialType", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWSerialType?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[7] = JsonMetadataServices.CreatePropertyInfo<JMAEEWSerialType?>(options, info7);

			// For this int? entry, a Serial of 3 is written as the number 3 and an absent one as
			// null. NumberHandling null means any rules about quoted numbers come from the
			// options.
			var info8 = new JsonPropertyInfoValues<int?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).Serial,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Serial",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("Serial", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[8] = JsonMetadataServices.CreatePropertyInfo<int?>(options, info8);

			// HypocenterCode, like EventId, is a string without the non-null flag, so null is
			// accepted.
			var info9 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).HypocenterCode,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "HypocenterCode",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("HypocenterCode", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[9] = JsonMetadataServices.CreatePropertyInfo<string>(options, info9);

			// Latitude and Longitude are float?. With NumberHandling null, the options decide
			// whether non-finite values such as NaN may be written as named literals; under the
			// default strict handling, writing NaN fails.
			var info10 = new JsonPropertyInfoValues<float?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).Latitude,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Latitude",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("Latitude", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(float?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[10] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info10);

			var info11 = new JsonPropertyInfoValues<float?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).Longitude,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Longitude",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("Longitude", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(float?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[11] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info11);

			// Depth is int? while Latitude, Longitude and Magnitude are float?, so depth is always
			// written as a whole number.
			var info12 = new JsonPropertyInfoValues<int?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).Depth,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Depth",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("Depth", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[12] = JsonMetadataServices.CreatePropertyInfo<int?>(options, info12);

			// Magnitude uses the same float? handling as the coordinates, including the options'
			// rules for non-finite values.
			var info13 = new JsonPropertyInfoValues<float?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).Magnitude,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Magnitude",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("Magnitude", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(float?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[13] = JsonMetadataServices.CreatePropertyInfo<float?>(options, info13);

			// MaxIntensity is held as a string, not as a number or enum, so whatever text the
			// instance has is written as a JSON string. Null is allowed here because no flag
			// follows creation.
			var info14 = new JsonPropertyInfoValues<string>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).MaxIntensity,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "MaxIntensity",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("MaxIntensity", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[14] = JsonMetadataServices.CreatePropertyInfo<string>(options, info14);

			// HypocenterAccuracy and the DepthAccuracy entry below are both typed
			// JMAEEWHypocenterAccuracy?, so they share one converter and one set of possible
			// values.
			var info15 = new JsonPropertyInfoValues<JMAEEWHypocenterAccuracy?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).HypocenterAccuracy,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "HypocenterAccuracy",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("HypocenterAccuracy", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWHypocenterAccuracy?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[15] = JsonMetadataServices.CreatePropertyInfo<JMAEEWHypocenterAccuracy?>(options, info15);

			// DepthAccuracy reuses the enum type of HypocenterAccuracy, so changing that enum or
			// its converter changes how both keys are written.
			var info16 = new JsonPropertyInfoValues<JMAEEWHypocenterAccuracy?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).DepthAccuracy,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "DepthAccuracy",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("DepthAccuracy", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWHypocenterAccuracy?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[16] = JsonMetadataServices.CreatePropertyInfo<JMAEEWHypocenterAccuracy?>(options, info16);

			// MagnitudeAccuracy has its own enum type, separate from the one shared by the two
			// accuracy entries above.
			var info17 = new JsonPropertyInfoValues<JMAEEWMagnitudeAccuracy?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).MagnitudeAccuracy,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "MagnitudeAccuracy",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("MagnitudeAccuracy", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWMagnitudeAccuracy?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[17] = JsonMetadataServices.CreatePropertyInfo<JMAEEWMagnitudeAccuracy?>(options, info17);

			// LandOrSea, and the ForecastType and ForecastMethod entries after it, are nullable
			// enums. A missing value is written as null unless the options skip nulls.
			var info18 = new JsonPropertyInfoValues<JMAEEWLandOrSea?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).LandOrSea,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "LandOrSea",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("LandOrSea", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWLandOrSea?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[18] = JsonMetadataServices.CreatePropertyInfo<JMAEEWLandOrSea?>(options, info18);

			var info19 = new JsonPropertyInfoValues<JMAEEWForecastType?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).ForecastType,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ForecastType",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("ForecastType", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWForecastType?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[19] = JsonMetadataServices.CreatePropertyInfo<JMAEEWForecastType?>(options, info19);

			var info20 = new JsonPropertyInfoValues<JMAEEWForecastMethod?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).ForecastMethod,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ForecastMethod",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("ForecastMethod", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWForecastMethod?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[20] = JsonMetadataServices.CreatePropertyInfo<JMAEEWForecastMethod?>(options, info20);

			// MaxIntensityChange and the reason entry after it are separate nullable enums. Either
			// one can be null on its own, since nothing in this metadata ties one to the other.
			var info21 = new JsonPropertyInfoValues<JMAEEWMaxIntensityChange?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).MaxIntensityChange,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "MaxIntensityChange",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("MaxIntensityChange", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWMaxIntensityChange?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[21] = JsonMetadataServices.CreatePropertyInfo<JMAEEWMaxIntensityChange?>(options, info21);

			var info22 = new JsonPropertyInfoValues<JMAEEWMaxIntensityChangeReason?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).MaxIntensityChangeReason,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "MaxIntensityChangeReason",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("MaxIntensityChangeReason", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(JMAEEWMaxIntensityChangeReason?), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[22] = JsonMetadataServices.CreatePropertyInfo<JMAEEWMaxIntensityChangeReason?>(options, info22);

			// ForecastAreas is declared as IReadOnlyCollection, so it is written as a JSON array
			// by enumerating the collection. Each element is serialized with the metadata resolved
			// for JMAEEWForecastArea, and an empty collection gives [].
			var info23 = new JsonPropertyInfoValues<IReadOnlyCollection<JMAEEWForecastArea>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(JMAEEW),
				Converter = null,
				Getter = static obj => ((JMAEEW)obj).ForecastAreas,
				Setter = null,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "ForecastAreas",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(JMAEEW).GetProperty("ForecastAreas", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(IReadOnlyCollection<JMAEEWForecastArea>), global::System.Array.Empty<global::System.Type>(), null),
			};
			properties[23] = JsonMetadataServices.CreatePropertyInfo<IReadOnlyCollection<JMAEEWForecastArea>>(options, info23);
			// Only the get side is flagged here. A null ForecastAreas is rejected when nullable
			// annotations are enforced, while an empty collection is still written normally.
			properties[23].IsGetNullable = false;

			// The caller receives all 24 entries in index order, with none left null.
			return properties;
		}
	}
}
