/*
 * Supplies System.Text.Json contract metadata for GeoJSON geometry types: arrays of Geometry,
 * GeometryCollection, LineString and MultiLineString. Each public property lazily asks
 * Options.GetTypeInfo for its type and caches the result in a backing field. Each Create_ method
 * builds a contract: it uses a runtime custom converter from the options if one exists, and
 * otherwise assembles object or array metadata. For object types, a PropInit method describes the
 * members: their getters, setters and JSON names, including the bbox and extension data inherited
 * from GeoJSONObject. A CtorParamInit method lists the constructor arguments in position order, so
 * values read from JSON can be passed to the constructor.
 */
using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.JMA.Map {
	public sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver
	{
		/// <summary>
		/// Describes the two members every GeoJSONObject exposes, bbox and extension data; the
		/// index of each entry in the returned array matches its order below.
		/// </summary>
		private static JsonPropertyInfo[] GeometryPropInit(JsonSerializerOptions options)
		{
			// The size must equal the number of descriptors filled in, because an unset slot would
			// leave a null JsonPropertyInfo in the contract.
			var properties = new JsonPropertyInfo[2];
			// BoundingBox is init-only, so its setter throws if called. On read, "bbox" reaches
			// the object only through the constructor argument of the same name in
			// GeometryCtorParamInit.
			var info0 = new JsonPropertyInfoValues<double[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).BoundingBox,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "BoundingBox",
				JsonPropertyName = "bbox",
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double[]), System.Array.Empty<Type>(), null),
			};
			// Binds the descriptor to these options, so naming and number settings from the
			// options apply to this member.
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			// Marked as extension data with no JSON name. On read, any JSON member that matches no
			// other property is stored in this dictionary as a JsonElement. On write, its entries
			// come out again as top-level members next to "bbox".
			var info1 = new JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData,
				Setter = static (obj, value) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = true,
				NumberHandling = null,
				PropertyName = "ExtensionData",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), System.Array.Empty<Type>(), null),
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			return properties;
		}

		/// <summary>
		/// A single nullable constructor argument at position 0. When "bbox" is missing from the
		/// JSON, the constructor receives null rather than failing.
		/// </summary>
		private static JsonParameterInfoValues[] GeometryCtorParamInit() => new JsonParameterInfoValues[]
		{
			new()
			{
				Name = "BoundingBox",
				ParameterType = typeof(double[]),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = default,
				IsNullable = true,
			},
		};

		/// <summary>
		/// Defines the source generated JSON serialization contract metadata for a given type.
		/// </summary>
		public JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry[]> GeometryArray
		{
			// The first access resolves the contract through the options and stores it in
			// _GeometryArray. Later accesses return the stored instance without another lookup.
			get => _GeometryArray ?? (_GeometryArray = (JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[])));
		}

		/// <summary>
		/// Builds the contract for Geometry[] when the options ask for it, choosing between a
		/// custom converter and plain array metadata.
		/// </summary>
		private JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry[]> Create_GeometryArray(JsonSerializerOptions options)
		{
			// When the options carry a converter that handles Geometry[], jsonTypeInfo comes from
			// it and the array metadata below is skipped.
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry[]> jsonTypeInfo))
			{
				var objectInfo = new JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>
				{
					// No creator is needed, because CreateArrayInfo lets the serializer build the
					// array itself from the elements it has read.
					ObjectCreator = null,
					SerializeHandler = GeometryArraySerializeHandler,
				};
				// SerializeHandler gives a fast write path that GeometryArraySerializeHandler
				// carries out directly on the writer.
				jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Geometry>(options, objectInfo);
				// A null NumberHandling means the options' own number handling applies to this
				// array.
				jsonTypeInfo.NumberHandling = null;
			}

			// Set in both branches, so even a converter-backed contract records this context as
			// the resolver that produced it.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// Writes the array straight to the writer: a null array becomes the JSON literal null, and
		/// otherwise the output is a start bracket, each element in index order, then an end
		/// bracket. For example, two elements produce [ {…}, {…} ], and an empty array produces [].
		/// </summary>
		private void GeometryArraySerializeHandler(Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Geometry[]? value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}
			writer.WriteStartArray();
			for (int i = 0; i < value.Length; i++)
			{
				// Each element is written with the Geometry contract, the declared element type,
				// not a contract looked up from the element's runtime type.
				JsonSerializer.Serialize(writer, value[i], Geometry);
			}
			writer.WriteEndArray();
		}
		/// <summary>
		/// Defines the source generated JSON serialization contract metadata for a given type.
		/// </summary>
		public JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection> GeometryCollection
		{
			// Caches the resolved GeometryCollection contract in the same way as GeometryArray.
			get => _GeometryCollection ?? (_GeometryCollection = (JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection)));
		}

		/// <summary>
		/// GeometryCollection has no parameterless creator and is built through its two-argument
		/// constructor after the JSON has been read.
		/// </summary>
		private JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection> Create_GeometryCollection(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection> jsonTypeInfo))
			{
				var objectInfo = new JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection>
				{
					// args[0] holds the geometries and args[1] the bounding box. These indexes
					// must match the Position values in GeometryCollectionCtorParamInit, or the
					// casts would receive the wrong arrays.
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = static (args) => new global::Pellaren.EEW.Models.GeoJSON.GeometryCollection((global::Pellaren.EEW.Models.GeoJSON.Geometry[])args[0], (double[])args[1]),
					PropertyMetadataInitializer = (_) => GeometryCollectionPropInit(options),
					ConstructorParameterMetadataInitializer = GeometryCollectionCtorParamInit,
					ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, [typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[]), typeof(double[]), ], null),
					SerializeHandler = null,
				};
				// Combines the member descriptors and constructor parameters into one object
				// contract bound to these options.
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.GeometryCollection>(options, objectInfo);
				jsonTypeInfo.NumberHandling = null;
			}

			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		/// <summary>
		/// Three members: "geometries", declared on GeometryCollection, and the inherited bbox and
		/// extension data.
		/// </summary>
		private static JsonPropertyInfo[] GeometryCollectionPropInit(JsonSerializerOptions options)
		{
			// The length must equal the three descriptors assigned below.
			var properties = new JsonPropertyInfo[3];
			var info0 = new JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Geometry[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.GeometryCollection)obj).Geometries,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Geometries",
				JsonPropertyName = "geometries",
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection).GetProperty("Geometries", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[]), System.Array.Empty<Type>(), null),
			};
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			// Both flags are false because Geometries is declared non-nullable. When the options
			// respect nullable annotations, writing a null Geometries or reading a null
			// "geometries" raises an error instead of passing null through.
			properties[0].IsGetNullable = false;
			properties[0].IsSetNullable = false;
			// Declared on GeoJSONObject, so the getter casts to the base type. It reads the same
			// BoundingBox as in GeometryPropInit.
			var info1 = new JsonPropertyInfoValues<double[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).BoundingBox,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "BoundingBox",
				JsonPropertyName = "bbox",
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double[]), System.Array.Empty<Type>(), null),
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			// Same extension-data member as in GeometryPropInit. Unmatched JSON members of a
			// collection land in this dictionary.
			var info2 = new JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData,
				Setter = static (obj, value) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = true,
				NumberHandling = null,
				PropertyName = "ExtensionData",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), System.Array.Empty<Type>(), null),
			};
			// The last slot is filled here, so the array is complete before it is returned.
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
			return properties;
		}

		/// <summary>
		/// Geometries at position 0 is non-nullable, and BoundingBox at position 1 is nullable.
		/// Neither has a default value, so an absent "bbox" passes null into position 1.
		/// </summary>
		private static JsonParameterInfoValues[] GeometryCollectionCtorParamInit() => new JsonParameterInfoValues[]
		{
			new()
			{
				// The parameter name is matched against the property names above, which links the
				// JSON member "geometries" to this argument.
				Name = "Geometries",
				ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[]),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = default,
				IsNullable = false,
			},
			new()
			{
				Name = "BoundingBox",
				ParameterType = typeof(double[]),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = default,
				IsNullable = true,
			},
		};
		/// <summary>
		/// Defines the source generated JSON serialization contract metadata for a given type.
		/// </summary>
		public JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.LineString> LineString
		{
			// Caches the LineString contract on first access.
			get => _LineString ?? (_LineString = (JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.LineString>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.LineString)));
		}
		/// <summary>
		/// Defines the source generated JSON serialization contract metadata for a given type.
		/// </summary>
		public JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.MultiLineString> MultiLineString
		{
			// Caches the MultiLineString contract on first access, resolved through the options in
			// the same way.
			get => _MultiLineString ?? (_MultiLineString = (JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.MultiLineString>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.MultiLineString)));
		}

		/// <summary>
		/// LineString is built through its constructor from a Position array and an optional
		/// bounding box.
		/// </summary>
		private JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.LineString> Create_LineString(JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.LineString>(options, out JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.LineString> jsonTypeInfo))
			{
				var objectInfo = new JsonObjectInfoValues<global::Pellaren.EEW.Models.GeoJSON.LineString>
				{
					// No parameterless creator is given, so reading a LineString always goes
					// through the constructor below.
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = static (args) => new global::Pellaren.EEW.Models.GeoJSON.LineString((global::Pellaren.EEW.Models.GeoJSON.Position[])args[0], (double[])args[1]),
					PropertyMetadataInitializer = (_) => LineStringPropInit(options),
					ConstructorParameterMetadataInitializer = LineStringCtorParamInit,
					ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.LineString).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, [typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]), typeof(double[]), ], null),
					SerializeHandler = null,
				};
				// Uses LineStringPropInit for the members and LineStringCtorParamInit for the
				// arguments, both bound to these options.
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.Models.GeoJSON.LineString>(options, objectInfo);
				// Leaves number handling to the options, as the other contracts here do.
				jsonTypeInfo.NumberHandling = null;
			}

			// Records this context as the resolver for the LineString contract, whether it comes
			// from a converter or from the metadata above.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		/// <summary>
		/// Describes "coordinates", declared on LineString, plus the inherited bbox and extension
		/// data.
		/// </summary>
		private static JsonPropertyInfo[] LineStringPropInit(JsonSerializerOptions options)
		{
			var properties = new JsonPropertyInfo[3];
			var info0 = new JsonPropertyInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[]>
			{
				// Coordinates is init-only, so a value for "coordinates" reaches the object only
				// as constructor argument 0.
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.LineString),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.LineString)obj).Coordinates,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Coordinates",
				JsonPropertyName = "coordinates",
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.LineString).GetProperty("Coordinates", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]), System.Array.Empty<Type>(), null),
			};
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			// Coordinates is non-nullable. When the options respect nullable annotations, a null
			// "coordinates" is rejected on read and a null Coordinates is rejected on write.
			properties[0].IsGetNullable = false;
			properties[0].IsSetNullable = false;
			var info1 = new JsonPropertyInfoValues<double[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).BoundingBox,
				Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "BoundingBox",
				JsonPropertyName = "bbox",
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("BoundingBox", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double[]), System.Array.Empty<Type>(), null),
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			var info2 = new JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject),
				Converter = null,
				Getter = static (obj) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData,
				Setter = static (obj, value) => ((global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject)obj).ExtensionData = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = true,
				NumberHandling = null,
				PropertyName = "ExtensionData",
				JsonPropertyName = null,
				AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.Models.GeoJSON.GeoJSONObject).GetProperty("ExtensionData", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>), System.Array.Empty<Type>(), null),
			};
			// The descriptor order here, coordinates, bbox, extension data, matches the other
			// object types and decides the order in which members are written.
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
			return properties;
		}

		/// <summary>
		/// Position 0 is the non-nullable coordinates array and position 1 the nullable bounding
		/// box, matching the args indexes used in Create_LineString.
		/// </summary>
		private static JsonParameterInfoValues[] LineStringCtorParamInit() => new JsonParameterInfoValues[]
		{
			new()
			{
				// Must match the property name "Coordinates" exactly so that the JSON value for
				// "coordinates" is routed to this argument.
				Name = "Coordinates",
				ParameterType = typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = default,
				IsNullable = false,
			},
			new()
			{
				Name = "BoundingBox",
				ParameterType = typeof(double[]),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = default,
				IsNullable = true,
			},
		};
	}
}
