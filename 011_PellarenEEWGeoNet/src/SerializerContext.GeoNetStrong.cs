/*
 * Supplies System.Text.Json type metadata for GeoNetStrongMetadata and GeoNetStrongStation, so
 * this serializer context can read and write them as JSON objects. Each Create_ method first
 * checks whether the options hold a custom converter for the type and uses that if so. Otherwise
 * it builds object metadata from three pieces: a constructor delegate, a property array and a
 * constructor-parameter array. It also adds a serialize handler that writes fixed JSON keys.
 * Reading always goes through the constructor, because neither type has a parameterless creator.
 * Both paths end by tagging the result with this context as its originating resolver.
 */
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.GeoNet
{
	internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver
	{
		/// <summary>
		/// Returns the metadata the serializer uses for GeoNetStrongMetadata, built fresh from the
		/// options passed in.
		/// </summary>
		private JsonTypeInfo<GeoNetStrongMetadata> Create_GeoNetStrongMetadata(JsonSerializerOptions options)
		{
			// When the options carry a converter that handles GeoNetStrongMetadata, the type info
			// comes from that converter. The whole object-shape block below is then skipped, so
			// the property and constructor tables here are unused in that case.
			if (!TryGetTypeInfoForRuntimeCustomConverter<GeoNetStrongMetadata>(options, out JsonTypeInfo<GeoNetStrongMetadata> jsonTypeInfo))
			{
				// ObjectCreator is null, so an instance can't be made empty and filled in. The
				// deserializer gathers every value into args by constructor Position, then calls
				// the nine-argument constructor. The casts must follow the parameter order string,
				// float, string, string, float, float, string, float, string. For example, args[4]
				// is Latitude and is unboxed as float; a mismatch would throw
				// InvalidCastException.
				JsonObjectInfoValues<GeoNetStrongMetadata> objectInfo = new()
				{
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = static args => new GeoNetStrongMetadata((string)args[0], (float)args[1], (string)args[2], (string)args[3], (float)args[4], (float)args[5], (string)args[6], (float)args[7], (string)args[8]),
					PropertyMetadataInitializer = _ => GeoNetStrongMetadataPropInit(options),
					ConstructorParameterMetadataInitializer = GeoNetStrongMetadataCtorParamInit,
					ConstructorAttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(float), typeof(string), typeof(string), typeof(float), typeof(float), typeof(string), typeof(float), typeof(string) }, null),
					SerializeHandler = GeoNetStrongMetadataSerializeHandler,
				};
				// Combines the creator, both initializers and the serialize handler into one
				// JsonTypeInfo bound to these options.
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<GeoNetStrongMetadata>(options, objectInfo);
				// A null here means the type sets no number handling of its own, so the
				// options-level setting applies to its float members.
				jsonTypeInfo.NumberHandling = null;
			}
			// Set in both branches, so even converter-based metadata reports this context as the
			// resolver that produced it.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// Builds the nine property descriptors, one per JSON key. Each maps a CLR property name to
		/// a lowercase or snake_case JSON name, for example EventID to "event_id". Every setter
		/// throws, so values reach the object only as constructor arguments, matched through the
		/// parameter table.
		/// </summary>
		private static JsonPropertyInfo[] GeoNetStrongMetadataPropInit(JsonSerializerOptions options)
		{
			JsonPropertyInfo[] properties = new JsonPropertyInfo[9];
			JsonPropertyInfoValues<string> info0 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).Author,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Author",
				JsonPropertyName = "author",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("Author", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null),
			};
			// Strings are reference types, so each one is then flagged non-nullable for get and
			// set. The serializer's nullability checks use these flags.
			properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
			properties[0].IsGetNullable = false;
			properties[0].IsSetNullable = false;
			JsonPropertyInfoValues<float> info1 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).Depth,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Depth",
				JsonPropertyName = "depth",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("Depth", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(float), Type.EmptyTypes, null),
			};
			// Depth is a float value type, so it needs no nullability flags, unlike the string
			// entries.
			properties[1] = JsonMetadataServices.CreatePropertyInfo<float>(options, info1);
			JsonPropertyInfoValues<string> info2 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).Description,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Description",
				JsonPropertyName = "description",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("Description", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null),
			};
			properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
			properties[2].IsGetNullable = false;
			properties[2].IsSetNullable = false;
			// EventID uses a JSON key that differs from its property name beyond case. Input must
			// spell it "event_id" for the value to reach the constructor's EventID parameter.
			JsonPropertyInfoValues<string> info3 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).EventID,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "EventID",
				JsonPropertyName = "event_id",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("EventID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null),
			};
			// CreatePropertyInfo runs the same way for every entry. Only the string-typed ones get
			// the two nullability flags that follow.
			properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, info3);
			properties[3].IsGetNullable = false;
			properties[3].IsSetNullable = false;
			JsonPropertyInfoValues<float> info4 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).Latitude,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Latitude",
				JsonPropertyName = "latitude",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("Latitude", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(float), Type.EmptyTypes, null),
			};
			// Latitude is stored as float, so coordinates carry single precision here.
			// GeoNetStrongStation, by contrast, takes double arguments.
			properties[4] = JsonMetadataServices.CreatePropertyInfo<float>(options, info4);
			JsonPropertyInfoValues<float> info5 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).Longitude,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Longitude",
				JsonPropertyName = "longitude",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("Longitude", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(float), Type.EmptyTypes, null),
			};
			properties[5] = JsonMetadataServices.CreatePropertyInfo<float>(options, info5);
			// MagnitudeType is read and written under the shortened key "mag_type". The
			// constructor parameter still matches on the CLR name MagnitudeType, not on the JSON
			// key.
			JsonPropertyInfoValues<string> info6 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).MagnitudeType,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "MagnitudeType",
				JsonPropertyName = "mag_type",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("MagnitudeType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null),
			};
			properties[6] = JsonMetadataServices.CreatePropertyInfo<string>(options, info6);
			properties[6].IsGetNullable = false;
			properties[6].IsSetNullable = false;
			JsonPropertyInfoValues<float> info7 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).Magnitude,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Magnitude",
				JsonPropertyName = "magnitude",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("Magnitude", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(float), Type.EmptyTypes, null),
			};
			properties[7] = JsonMetadataServices.CreatePropertyInfo<float>(options, info7);
			JsonPropertyInfoValues<string> info8 = new()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoNetStrongMetadata),
				Converter = null,
				Getter = static obj => ((GeoNetStrongMetadata)obj).Version,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Version",
				JsonPropertyName = "version",
				AttributeProviderFactory = static () => typeof(GeoNetStrongMetadata).GetProperty("Version", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null),
			};
			// The last slot, index 8, fills the array, and its length of nine matches the
			// constructor's parameter count.
			properties[8] = JsonMetadataServices.CreatePropertyInfo<string>(options, info8);
			properties[8].IsGetNullable = false;
			properties[8].IsSetNullable = false;
			return properties;
		}
		/// <summary>
		/// Writes the object directly with Utf8JsonWriter, without walking the property array. A
		/// null instance becomes the JSON literal null. The keys always come out in the same fixed
		/// order, author first and version last, and floats are written as JSON numbers.
		/// </summary>
		private void GeoNetStrongMetadataSerializeHandler(Utf8JsonWriter writer, GeoNetStrongMetadata? value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}
			// Each write below uses a PropName_ field as its key. Those fields must spell the same
			// JSON names as the property table, or output and input would use different keys.
			writer.WriteStartObject();
			writer.WriteString(PropName_author, value.Author);
			writer.WriteNumber(PropName_depth, value.Depth);
			writer.WriteString(PropName_description, value.Description);
			writer.WriteString(PropName_event_id, value.EventID);
			writer.WriteNumber(PropName_latitude, value.Latitude);
			writer.WriteNumber(PropName_longitude, value.Longitude);
			writer.WriteString(PropName_mag_type, value.MagnitudeType);
			writer.WriteNumber(PropName_magnitude, value.Magnitude);
			writer.WriteString(PropName_version, value.Version);
			// Closes the object opened above. Every value is written, so no member is skipped for
			// being null or zero.
			writer.WriteEndObject();
		}
		/// <summary>
		/// Describes the nine constructor parameters. Position is the index into args used by the
		/// creator delegate, and Name matches the PropertyName of a property entry, so that each
		/// incoming JSON value lands in the right slot. No parameter declares a default, so under
		/// default options a key absent from the input leaves its slot at the type default. For
		/// example, a missing "depth" gives 0.
		/// </summary>
		private static JsonParameterInfoValues[] GeoNetStrongMetadataCtorParamInit() => new JsonParameterInfoValues[]
		{
			new()
			{
				// Position 0 here pairs with args[0], cast to string, in the creator delegate.
				Name = "Author",
				ParameterType = typeof(string),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "Depth",
				ParameterType = typeof(float),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "Description",
				ParameterType = typeof(string),
				Position = 2,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "EventID",
				ParameterType = typeof(string),
				Position = 3,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "Latitude",
				ParameterType = typeof(float),
				Position = 4,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "Longitude",
				ParameterType = typeof(float),
				Position = 5,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "MagnitudeType",
				ParameterType = typeof(string),
				Position = 6,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "Magnitude",
				ParameterType = typeof(float),
				Position = 7,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new()
			{
				Name = "Version",
				ParameterType = typeof(string),
				Position = 8,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
		};
		/// <summary>
		/// Builds GeoNetStrongStation metadata the same way. Here the constructor takes ten
		/// arguments in the order float, string, int, string, string, four doubles, then string.
		/// For example, args[2] is unboxed as int and args[5] through args[8] as double. This
		/// delegate and GeoNetStrongStationCtorParamInit must agree on these positions.
		/// </summary>
		private JsonTypeInfo<GeoNetStrongStation> Create_GeoNetStrongStation(JsonSerializerOptions options)
		{
			// A custom converter for GeoNetStrongStation in the options bypasses the
			// constructor-based metadata below.
			if (!TryGetTypeInfoForRuntimeCustomConverter<GeoNetStrongStation>(options, out JsonTypeInfo<GeoNetStrongStation> jsonTypeInfo))
			{
				JsonObjectInfoValues<GeoNetStrongStation> objectInfo = new()
				{
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = static args => new GeoNetStrongStation((float)args[0], (string)args[1], (int)args[2], (string)args[3], (string)args[4], (double)args[5], (double)args[6], (double)args[7], (double)args[8], (string)args[9]),
					PropertyMetadataInitializer = _ => GeoNetStrongStationPropInit(options),
					ConstructorParameterMetadataInitializer = GeoNetStrongStationCtorParamInit,
					ConstructorAttributeProviderFactory = static () => typeof(GeoNetStrongStation).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(float), typeof(string), typeof(int), typeof(string), typeof(string), typeof(double), typeof(double), typeof(double), typeof(double), typeof(string) }, null),
					SerializeHandler = GeoNetStrongStationSerializeHandler,
				};
				// Combines the station's creator, the initializers and
				// GeoNetStrongStationSerializeHandler for these options.
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<GeoNetStrongStation>(options, objectInfo);
				// Leaves number handling to the options for the station's numeric members.
				jsonTypeInfo.NumberHandling = null;
			}
			// Marks this context as the source of the station metadata in both branches, matching
			// GeoNetStrongMetadata.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
	}
}
