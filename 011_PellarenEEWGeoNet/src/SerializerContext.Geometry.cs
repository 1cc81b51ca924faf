/*
 * Describes, for System.Text.Json, how to read and write GeoJSON feature collections of GeoNet
 * quake-history entries and quake entries, single Geometry objects and Geometry arrays, so that no
 * reflection-based metadata discovery is needed. Each Create_ method builds a JsonTypeInfo from a
 * constructor delegate, property initializers and constructor-parameter descriptions. The public
 * properties fetch their type info once through Options and keep it in a backing field. Reading
 * goes through the constructors, because the Features and BoundingBox setters throw. Unknown JSON
 * members land in the ExtensionData dictionary.
 */
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.GeoNet {
	internal sealed partial class SerializerContext : JsonSerializerContext {

		/// <summary>
		/// Resolves the metadata through Options on first access and caches it in the backing
		/// field, so later reads skip the lookup; the cast holds because Options resolves this type
		/// through this context.
		/// </summary>
		public JsonTypeInfo<FeatureCollection<GeoNetQuakeHistory>> FeatureCollectionGeoNetQuakeHistory {
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "The code for this instance has been pre-generated.")]
			get => _FeatureCollectionGeoNetQuakeHistory ??= (JsonTypeInfo<FeatureCollection<GeoNetQuakeHistory>>)Options.GetTypeInfo(typeof(FeatureCollection<GeoNetQuakeHistory>));
		}
		/// <summary>
		/// Builds the metadata for a quake-history feature collection, unless a converter
		/// registered on the options takes over the type.
		/// </summary>
		private JsonTypeInfo<FeatureCollection<GeoNetQuakeHistory>> Create_FeatureCollectionGeoNetQuakeHistory(JsonSerializerOptions options) {
			JsonTypeInfo<FeatureCollection<GeoNetQuakeHistory>> jsonTypeInfo;
			// When the caller's options carry a custom converter for this type, the info built
			// from that converter is returned, and none of the object description below is used.
			if (!TryGetTypeInfoForRuntimeCustomConverter<FeatureCollection<GeoNetQuakeHistory>>(options, out jsonTypeInfo)) {
				// ObjectCreator is null, so the serializer cannot build an empty instance and set
				// properties afterwards. It must collect "features" and "bbox" first and then call
				// the two-argument constructor with them in parameter order.
				var objectInfo = new JsonObjectInfoValues<FeatureCollection<GeoNetQuakeHistory>> {
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = args => new FeatureCollection<GeoNetQuakeHistory>((Feature<GeoNetQuakeHistory>[])args[0], (double[])args[1]),
					PropertyMetadataInitializer = _ => FeatureCollectionGeoNetQuakeHistoryPropInit(options),
					ConstructorParameterMetadataInitializer = FeatureCollectionGeoNetQuakeHistoryCtorParamInit,
					ConstructorAttributeProviderFactory = () => typeof(FeatureCollection<GeoNetQuakeHistory>).GetConstructor(
						System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
						null,
						[typeof(Feature<GeoNetQuakeHistory>[]), typeof(double[])],
						null
					),
					SerializeHandler = null
				};
				// SerializeHandler is null above, so writing walks the property list from
				// FeatureCollectionGeoNetQuakeHistoryPropInit instead of a hand-written fast path.
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
				// Null means the type sets no number handling of its own, so the options' setting
				// applies.
				jsonTypeInfo.NumberHandling = null;
			}
			// Marks this context as the resolver that produced the info, including in the
			// custom-converter branch.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// Describes the three members of a quake-history feature collection, in the order they are
		/// written: features, then bbox, then the flattened extension data.
		/// </summary>
		private static JsonPropertyInfo[] FeatureCollectionGeoNetQuakeHistoryPropInit(JsonSerializerOptions options)
		{
			// The array size must match the number of infos filled in below; an unfilled slot
			// would leave a null entry.
			var properties = new JsonPropertyInfo[3];
			var info0 = new JsonPropertyInfoValues<Feature<GeoNetQuakeHistory>[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(FeatureCollection<GeoNetQuakeHistory>),
				Converter = null,
				Getter = obj => ((FeatureCollection<GeoNetQuakeHistory>)obj).Features,
				Setter = (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Features",
				JsonPropertyName = "features",
				AttributeProviderFactory = () => typeof(FeatureCollection<GeoNetQuakeHistory>).GetProperty("Features", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(Feature<GeoNetQuakeHistory>[]), [], null), // 0
			};
			// The Features setter throws, so on read the "features" value only reaches the object
			// through constructor parameter 0, which has the same name.
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			// Records that Features is treated as non-nullable when the options ask the serializer
			// to respect nullable annotations.
			properties[0].IsGetNullable = false;
			properties[0].IsSetNullable = false;
			// BoundingBox is declared on the GeoJSONObject base, so the getter casts to the base
			// type and works for every derived collection.
			var info1 = new JsonPropertyInfoValues<double[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoJSONObject),
				Converter = null,
				Getter = obj => ((GeoJSONObject)obj).BoundingBox,
				Setter = (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "BoundingBox",
				JsonPropertyName = "bbox",
				AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("BoundingBox", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(double[]), [], null), // 1
			};
			// No nullability flags are set here, which matches the nullable BoundingBox
			// constructor parameter, so a missing or null "bbox" is accepted.
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			// The extension-data member has a real setter and no JSON name. For input
			// {"type":"FeatureCollection","features":[]}, "type" matches no declared member, so it
			// is stored under the key "type" in ExtensionData and written back out as a top-level
			// member.
			var info2 = new JsonPropertyInfoValues<IDictionary<string, JsonElement>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoJSONObject),
				Converter = null,
				Getter = obj => ((GeoJSONObject)obj).ExtensionData,
				Setter = (obj, value) => ((GeoJSONObject)obj).ExtensionData = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = true,
				NumberHandling = null,
				PropertyName = "ExtensionData",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("ExtensionData", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(IDictionary<string, JsonElement>), [], null), // 2
			};
			// Returns the list in index order, which fixes the output order of the members.
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
			return properties;
		}
		/// <summary>
		/// Matches constructor parameters to properties by name and position: Features at 0, then
		/// BoundingBox at 1. The positions must agree with the args indices used by the constructor
		/// delegate.
		/// </summary>
		private static JsonParameterInfoValues[] FeatureCollectionGeoNetQuakeHistoryCtorParamInit() => new JsonParameterInfoValues[]
		{
			new() {
				// Neither parameter has a default value, so an absent JSON member reaches the
				// constructor as null; only BoundingBox is marked nullable.
				Name = "Features",
				ParameterType = typeof(Feature<GeoNetQuakeHistory>[]),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new() {
				Name = "BoundingBox",
				ParameterType = typeof(double[]),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = true,
			},
		};
		/// <summary>
		/// Does the same member description as the quake-history version, for collections of
		/// GeoNetQuake features; the getter casts to FeatureCollection&lt;GeoNetQuake&gt;, and the
		/// two methods must be kept in step when the model changes.
		/// </summary>
		private static JsonPropertyInfo[] FeatureCollectionGeoNetQuakePropInit(JsonSerializerOptions options)
		{
			var properties = new JsonPropertyInfo[3];
			var info0 = new JsonPropertyInfoValues<Feature<GeoNetQuake>[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(FeatureCollection<GeoNetQuake>),
				Converter = null,
				Getter = obj => ((FeatureCollection<GeoNetQuake>)obj).Features,
				Setter = (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Features",
				JsonPropertyName = "features",
				AttributeProviderFactory = () => typeof(FeatureCollection<GeoNetQuake>).GetProperty("Features", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(Feature<GeoNetQuake>[]), [], null), // 0
			};
			// As in the history collection, Features can be filled only through constructor
			// parameter 0, because its setter throws.
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			properties[0].IsGetNullable = false;
			properties[0].IsSetNullable = false;
			var info1 = new JsonPropertyInfoValues<double[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoJSONObject),
				Converter = null,
				Getter = obj => ((GeoJSONObject)obj).BoundingBox,
				Setter = (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "BoundingBox",
				JsonPropertyName = "bbox",
				AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("BoundingBox", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(double[]), [], null), // 1
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			var info2 = new JsonPropertyInfoValues<IDictionary<string, JsonElement>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoJSONObject),
				Converter = null,
				Getter = obj => ((GeoJSONObject)obj).ExtensionData,
				Setter = (obj, value) => ((GeoJSONObject)obj).ExtensionData = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = true,
				NumberHandling = null,
				PropertyName = "ExtensionData",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("ExtensionData", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(IDictionary<string, JsonElement>), [], null), // 2
			};
			properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
			return properties;
		}
		/// <summary>
		/// Constructor parameter layout for GeoNetQuake collections; it mirrors the history version
		/// exactly apart from the element type.
		/// </summary>
		private static JsonParameterInfoValues[] FeatureCollectionGeoNetQuakeCtorParamInit() => new JsonParameterInfoValues[]
		{
			new() {
				Name = "Features",
				ParameterType = typeof(Feature<GeoNetQuake>[]),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = false,
			},
			new() {
				Name = "BoundingBox",
				ParameterType = typeof(double[]),
				Position = 1,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = true,
			},
		};
		/// <summary>
		/// Caches the Geometry metadata after the first lookup through Options. The array handler
		/// below uses it to write each element.
		/// </summary>
		public JsonTypeInfo<Geometry> Geometry {
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "The code for this instance has been pre-generated.")]
			get => _Geometry ??= (JsonTypeInfo<Geometry>)Options.GetTypeInfo(typeof(Geometry));
		}
		/// <summary>
		/// Builds Geometry metadata, using only the one-argument constructor that takes the
		/// bounding box, unless a runtime converter for Geometry is registered.
		/// </summary>
		private JsonTypeInfo<Geometry> Create_Geometry(JsonSerializerOptions options) {
			JsonTypeInfo<Geometry> jsonTypeInfo;
			if (!TryGetTypeInfoForRuntimeCustomConverter<Geometry>(options, out jsonTypeInfo)) {
				var objectInfo = new JsonObjectInfoValues<Geometry> {
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = args => new Geometry((double[])args[0]),
					PropertyMetadataInitializer = _ => GeometryPropInit(options),
					ConstructorParameterMetadataInitializer = GeometryCtorParamInit,
					ConstructorAttributeProviderFactory = () => typeof(Geometry).GetConstructor(
						System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
						null,
						[typeof(double[])],
						null
					),
					SerializeHandler = null
				};
				jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
				jsonTypeInfo.NumberHandling = null;
			}
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// A Geometry carries only the two base-class members here, bbox and extension data, so any
		/// other JSON member of a geometry, such as its coordinates, is kept in ExtensionData.
		/// </summary>
		private static JsonPropertyInfo[] GeometryPropInit(JsonSerializerOptions options)
		{
			// Two slots, one for each base member; no Geometry-specific property is described.
			var properties = new JsonPropertyInfo[2];
			var info0 = new JsonPropertyInfoValues<double[]>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoJSONObject),
				Converter = null,
				Getter = obj => ((GeoJSONObject)obj).BoundingBox,
				Setter = (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "BoundingBox",
				JsonPropertyName = "bbox",
				AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("BoundingBox", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(double[]), [], null), // 0
			};
			properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
			var info1 = new JsonPropertyInfoValues<IDictionary<string, JsonElement>>
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(GeoJSONObject),
				Converter = null,
				Getter = obj => ((GeoJSONObject)obj).ExtensionData,
				Setter = (obj, value) => ((GeoJSONObject)obj).ExtensionData = value,
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = true,
				NumberHandling = null,
				PropertyName = "ExtensionData",
				JsonPropertyName = null,
				AttributeProviderFactory = () => typeof(GeoJSONObject).GetProperty("ExtensionData", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(IDictionary<string, JsonElement>), [], null), // 1
			};
			properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
			return properties;
		}
		/// <summary>
		/// The single parameter is nullable with no default, so a geometry without "bbox" is built
		/// with a null bounding box.
		/// </summary>
		private static JsonParameterInfoValues[] GeometryCtorParamInit() => new JsonParameterInfoValues[]
		{
			new() {
				Name = "BoundingBox",
				ParameterType = typeof(double[]),
				Position = 0,
				HasDefaultValue = false,
				DefaultValue = null,
				IsNullable = true,
			},
		};
		/// <summary>
		/// Array metadata for Geometry[]. ObjectCreator is null, so the array is built by the
		/// serializer's own array converter while reading.
		/// </summary>
		private JsonTypeInfo<Geometry[]> Create_GeometryArray(JsonSerializerOptions options) {
			JsonTypeInfo<Geometry[]> jsonTypeInfo;
			if (!TryGetTypeInfoForRuntimeCustomConverter<Geometry[]>(options, out jsonTypeInfo)) {
				// SerializeHandler supplies a direct write path that the serializer can use in
				// place of its generic array converter.
				JsonCollectionInfoValues<Geometry[]> objectInfo = new()
				{
					ObjectCreator = null,
					SerializeHandler = GeometryArraySerializeHandler
				};
				// CreateArrayInfo ties element handling to Geometry, whose metadata is resolved
				// from the same options.
				jsonTypeInfo = JsonMetadataServices.CreateArrayInfo(options, objectInfo);
				jsonTypeInfo.NumberHandling = null;
			}
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}
		/// <summary>
		/// Writes a Geometry array directly to the writer. Each element is written in turn through
		/// the cached Geometry metadata, so it uses the same member layout as a single Geometry.
		/// </summary>
		private void GeometryArraySerializeHandler(Utf8JsonWriter writer, Geometry[] value) {
			// A null array is written as a JSON null literal, not as an empty array.
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}
			// An empty array produces "[]", because the loop body never runs.
			writer.WriteStartArray();
			for (int i = 0; i < value.Length; i++)
			{
				// Each element goes through the Geometry type info, so null elements and custom
				// converters are handled by the serializer, not here.
				JsonSerializer.Serialize(writer, value[i], Geometry);
			}
			writer.WriteEndArray();
		}
	}
}
