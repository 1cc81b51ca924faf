/*
 * Supplies System.Text.Json metadata for GeoJSON polygons, positions and nested position arrays,
 * plus an extension-data dictionary and three value types, for the SerializerContext partial
 * class. Each Create_ method first asks TryGetTypeInfoForRuntimeCustomConverter for type info
 * backed by a converter in the options. It builds its own metadata only when that call fails, and
 * either way it stamps this context as the originating resolver. Polygon is read through its
 * two-argument constructor, with property and parameter tables built lazily by PolygonPropInit and
 * PolygonCtorParamInit. Writing goes through serialize handlers that nest: the three-level array
 * handler calls the two-level one, which calls the one-level one, which calls
 * PositionSerializeHandler for each element.
 */
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.GeoNet {
	[JsonSourceGenerationOptions(Converters = [typeof(PositionConverter)])]
	[JsonSerializable(typeof(FeatureCollection<GeoNetQuake>))]
	[JsonSerializable(typeof(FeatureCollection<GeoNetQuakeHistory>))]
	[JsonSerializable(typeof(GeoNetStrong))]
	internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver {
		/// <summary>
		/// Builds Polygon type info that reads through the constructor, since both of its
		/// JSON-bound data properties reject setting after construction.
		/// </summary>
		private JsonTypeInfo<Polygon> Create_Polygon(JsonSerializerOptions options)
		{
			// A successful lookup returns converter-backed type info as is, and none of the object
			// metadata below is built.
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Polygon>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Polygon>? jsonTypeInfo))
			{
				JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.Polygon> objectInfo = new JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.Polygon>
				{
					// With no parameterless creator, deserialization must gather values first and
					// then call the constructor. args[0] and args[1] follow the positions declared
					// in PolygonCtorParamInit, so the casts depend on that order.
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.Models.GeoJSON.Polygon((global::Pellaren.EEW.Models.GeoJSON.Position[][])args[0], (double[])args[1]),
					PropertyMetadataInitializer = _ => PolygonPropInit(options),
					ConstructorParameterMetadataInitializer = PolygonCtorParamInit,
					ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Polygon).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, [typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][]), typeof(double[])], null),
					SerializeHandler = null
				};

				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.Polygon>(options, objectInfo);
				// Null leaves number handling to whatever the options specify.
				jsonTypeInfo.NumberHandling = null;
			}

			// This is set on both paths, including converter-backed type info, so the result
			// always reports this context as its source.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		private static JsonPropertyInfo[] PolygonPropInit(JsonSerializerOptions options)
		{
			// The size of 3 must match the three entries filled below; an unfilled slot would
			// leave a null in the table.
			JsonPropertyInfo[] properties = new JsonPropertyInfo[3];

			var info0 = new JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][]>
			{
				// The setter throws because Coordinates is init-only, so the value reaches the
				// object only through constructor parameter 0.
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.Polygon),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.Polygon)obj).Coordinates,
				Setter = static(obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Coordinates",
				JsonPropertyName = "coordinates",
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Polygon).GetProperty("Coordinates", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][]), [], null),
			};
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			// These flags declare Coordinates non-nullable in both directions. The library
			// consults them when the options respect nullable annotations, so a JSON null for
			// "coordinates" can then be rejected.
			properties[0].IsGetNullable = false;
			properties[0].IsSetNullable = false;

			// BoundingBox lives on the base GeoJSONObject and maps to "bbox". No nullability flags
			// are set, which matches its nullable constructor parameter.
			var info1 = new JsonPropertyInfoValues<double[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).BoundingBox,
				Setter = static(obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "BoundingBox",
				JsonPropertyName = "bbox",
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double[]), [], null),
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

			// Marked as extension data, this dictionary collects JSON members that match no other
			// property on read and writes them back as ordinary members. Its JsonPropertyName is
			// null because it never appears under its own name.
			var info2 = new JsonPropertyInfoValues<IDictionary<string, JsonElement>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData,
				Setter = static(obj, value) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = true,
				NumberHandling = null,
				PropertyName = "ExtensionData",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(IDictionary<string, JsonElement>), [], null),
			};
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

			return properties;
		}

		/// <summary>
		/// Parameter names are matched to the properties above, so "coordinates" and "bbox" feed
		/// Position 0 and 1. Example: {"coordinates":[[...]]} without "bbox" calls the constructor
		/// with args[1] null, which IsNullable allows.
		/// </summary>
		private static JsonParameterInfoValues[] PolygonCtorParamInit() => [
			new()
			{
				Name = "Coordinates",
				ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][]),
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
			},
		];
		/// <summary>
		/// Position is a struct with a parameterless constructor, so it is read by creating a
		/// default value and setting its three properties in turn.
		/// </summary>
		private JsonTypeInfo<Position> Create_Position(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Position>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position>? jsonTypeInfo))
			{
				JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position> objectInfo = new JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position>
				{
					// Creation here yields a zeroed struct that the property setters then fill.
					ObjectCreator = static () => new global::Pellaren.EEW.Models.GeoJSON.Position(),
					ObjectWithParameterizedConstructorCreator = null,
					PropertyMetadataInitializer = _ => PositionPropInit(options),
					ConstructorParameterMetadataInitializer = null,
					ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Position).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null),
					SerializeHandler = PositionSerializeHandler
				};

				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.Position>(options, objectInfo);
				jsonTypeInfo.NumberHandling = null;
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		private static JsonPropertyInfo[] PositionPropInit(JsonSerializerOptions options)
		{
			// Three slots hold Longitude, Latitude and Altitude in that order; none has a
			// JsonPropertyName, so the names come from PropertyName and the options' naming
			// policy.
			JsonPropertyInfo[] properties = new JsonPropertyInfo[3];

			// Unsafe.Unbox gives a reference into the boxed struct, so the setter changes the box
			// itself. A plain cast would modify a copy, and the value would be lost.
			var info0 = new JsonPropertyInfoValues<double>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.Position)obj).Longitude,
				Setter = static(obj, value) => Unsafe.Unbox<global::Pellaren.EEW.Models.GeoJSON.Position>(obj).Longitude = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Longitude",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Position).GetProperty("Longitude", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double), [], null),
			};
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

			var info1 = new JsonPropertyInfoValues<double>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.Position)obj).Latitude,
				Setter = static(obj, value) => Unsafe.Unbox<global::Pellaren.EEW.Models.GeoJSON.Position>(obj).Latitude = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Latitude",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Position).GetProperty("Latitude", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double), [], null),
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

			// Altitude is double?, so missing or null altitude reads back as null, not 0.
			var info2 = new JsonPropertyInfoValues<double?>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position),
				Converter = null,
				Getter = static obj => ((global::Pellaren.EEW.Models.GeoJSON.Position)obj).Altitude,
				Setter = static(obj, value) => Unsafe.Unbox<global::Pellaren.EEW.Models.GeoJSON.Position>(obj).Altitude = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Altitude",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.Position).GetProperty("Altitude", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), [], null),
			};
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

			return properties;
		}

		/// <summary>
		/// Writes a Position straight to the writer without consulting the property table. It emits
		/// the three members under the cached PropName_ names.
		/// </summary>
		private void PositionSerializeHandler(Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position value)
		{
			writer.WriteStartObject();

			// Longitude and Latitude are plain doubles and go straight to WriteNumber.
			writer.WriteNumber(PropName_Longitude, value.Longitude);
			writer.WriteNumber(PropName_Latitude, value.Latitude);
			// Altitude is written through the NullableDouble type info, so the member is always
			// present: a Position with no altitude produces the altitude name followed by null,
			// not an omitted member.
			writer.WritePropertyName(PropName_Altitude);
			JsonSerializer.Serialize(writer, value.Altitude, NullableDouble);

			writer.WriteEndObject();
		}

		/// <summary>
		/// Single-level Position arrays use the library's array metadata; ObjectCreator is null
		/// because arrays are built by the library on read.
		/// </summary>
		private JsonTypeInfo<Position[]> Create_PositionArray(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Position[]>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]>? jsonTypeInfo))
			{
				JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[]> collectionInfo = new JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[]>
				{
					ObjectCreator = null,
					SerializeHandler = PositionArraySerializeHandler
				};

				jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Position>(options, collectionInfo);
				jsonTypeInfo.NumberHandling = null;
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		/// <summary>
		/// Walks the array in index order. Position is a struct, so elements need no null check;
		/// only the array itself can be null.
		/// </summary>
		private void PositionArraySerializeHandler(Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position[]? value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			// An empty array writes [].
			writer.WriteStartArray();

			for (int i = 0; i < value.Length; i++)
			{
				PositionSerializeHandler(writer, value[i]);
			}

			writer.WriteEndArray();
		}
		/// <summary>
		/// Type info for rings of positions, the shape of Polygon.Coordinates, with each inner
		/// array handled by the single-level metadata.
		/// </summary>
		private JsonTypeInfo<Position[][]> Create_PositionArrayArray(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Position[][]>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]>? jsonTypeInfo))
			{
				JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][]> collectionInfo = new JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][]>
				{
					ObjectCreator = null,
					SerializeHandler = PositionArrayArraySerializeHandler
				};

				jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]>(options, collectionInfo);
				jsonTypeInfo.NumberHandling = null;
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		private void PositionArrayArraySerializeHandler(Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position[][]? value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			// Example: two rings of four and five positions write as [[4 objects],[5 objects]],
			// each inner array going through PositionArraySerializeHandler.
			writer.WriteStartArray();

			for (int i = 0; i < value.Length; i++)
			{
				// A null ring inside the outer array is written as null by the called handler
				// rather than skipped.
				PositionArraySerializeHandler(writer, value[i]);
			}

			writer.WriteEndArray();
		}
		/// <summary>
		/// Three levels of nesting, each element handled as a two-level array.
		/// </summary>
		private JsonTypeInfo<Position[][][]> Create_PositionArrayArrayArray(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Position[][][]>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][][]>? jsonTypeInfo))
			{
				JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][][]> collectionInfo = new JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][][]>
				{
					ObjectCreator = null,
					SerializeHandler = PositionArrayArrayArraySerializeHandler
				};

				jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]>(options, collectionInfo);
				jsonTypeInfo.NumberHandling = null;
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		private void PositionArrayArrayArraySerializeHandler(Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position[][][]? value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			// Each element delegates down, so a null at any depth becomes JSON null at that spot.
			writer.WriteStartArray();

			for (int i = 0; i < value.Length; i++)
			{
				PositionArrayArraySerializeHandler(writer, value[i]);
			}

			writer.WriteEndArray();
		}
		/// <summary>
		/// Type info for the extension-data dictionary. On read, the library fills a new
		/// Dictionary&lt;string, JsonElement&gt;, since the interface cannot be created directly.
		/// </summary>
		private JsonTypeInfo<IDictionary<string, JsonElement>> Create_IDictionaryStringJsonElement(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<IDictionary<string, JsonElement>>(options, out JsonTypeInfo<IDictionary<string, JsonElement>>? jsonTypeInfo))
			{
				JsonCollectionInfoValues<IDictionary<string, JsonElement>> collectionInfo = new JsonCollectionInfoValues<IDictionary<string, JsonElement>>
				{
					ObjectCreator = static () => new Dictionary<string, JsonElement>(),
					SerializeHandler = IDictionaryStringJsonElementSerializeHandler
				};

				jsonTypeInfo = JsonMetadataServices.CreateIDictionaryInfo<IDictionary<string, JsonElement>, string, JsonElement>(options, collectionInfo);
				jsonTypeInfo.NumberHandling = null;
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		/// <summary>
		/// Writes each entry as an object member in the dictionary's enumeration order; an empty
		/// dictionary writes {} and a null one writes null.
		/// </summary>
		private void IDictionaryStringJsonElementSerializeHandler(Utf8JsonWriter writer, IDictionary<string, JsonElement>? value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			writer.WriteStartObject();

			foreach (KeyValuePair<string, JsonElement> entry in value)
			{
				// Keys are written as they stand; the writer applies its own escaping, and
				// duplicates cannot arise because dictionary keys are unique.
				writer.WritePropertyName(entry.Key);
				// Each value goes through the JsonElement type info below, so the stored JSON
				// fragment is written back unchanged in shape.
				JsonSerializer.Serialize(writer, entry.Value, JsonElement);
			}

			writer.WriteEndObject();
		}
		/// <summary>
		/// DateTimeOffset uses the library's built-in converter unless the options hold a custom
		/// one.
		/// </summary>
		private JsonTypeInfo<DateTimeOffset> Create_DateTimeOffset(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<DateTimeOffset>(options, out JsonTypeInfo<DateTimeOffset> jsonTypeInfo))
			{
				jsonTypeInfo = JsonMetadataServices.CreateValueInfo<DateTimeOffset>(options, JsonMetadataServices.DateTimeOffsetConverter);
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		/// <summary>
		/// Resolved once through Options and cached in _JsonElement; later reads reuse the cached
		/// instance.
		/// </summary>
		public JsonTypeInfo<JsonElement> JsonElement => _JsonElement ??= (JsonTypeInfo<JsonElement>)Options.GetTypeInfo(typeof(JsonElement));
		/// <summary>
		/// Builds JsonElement type info on the library's built-in converter; the JsonElement
		/// property reaches it through Options.
		/// </summary>
		private JsonTypeInfo<JsonElement> Create_JsonElement(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<JsonElement>(options, out JsonTypeInfo<JsonElement> jsonTypeInfo))
			{
				jsonTypeInfo = JsonMetadataServices.CreateValueInfo<JsonElement>(options, JsonMetadataServices.JsonElementConverter);
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// Int32 type info follows the same pattern with the built-in Int32Converter.
		/// </summary>
		private JsonTypeInfo<int> Create_Int32(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out JsonTypeInfo<int> jsonTypeInfo))
			{
				jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, JsonMetadataServices.Int32Converter);
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
	}
}
