namespace Pellaren.EEW.JMA.Map {
    #nullable disable annotations
    public sealed partial class SerializerContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        private void PositionSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position value)
        {
            
            writer.WriteStartObject();
            writer.WriteNumber(PropName_Longitude, ((global::Pellaren.EEW.Models.GeoJSON.Position)value).Longitude);
            writer.WriteNumber(PropName_Latitude, ((global::Pellaren.EEW.Models.GeoJSON.Position)value).Latitude);
            writer.WritePropertyName(PropName_Altitude);
            global::System.Text.Json.JsonSerializer.Serialize(writer, ((global::Pellaren.EEW.Models.GeoJSON.Position)value).Altitude, NullableDouble);
            writer.WriteEndObject();
        }

        /// <summary>
        /// The default JsonTypeInfo for Position[].
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]> PositionArray
            => _PositionArray ?? (_PositionArray = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.Position[])));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]> Create_PositionArray(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Position[]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[]> collectionInfo = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = PositionArraySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Position>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void PositionArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position[] value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                this.PositionSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The default JsonTypeInfo for Position[][].
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]> PositionArrayArray
            => _PositionArrayArray ?? (_PositionArrayArray = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][])));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]> Create_PositionArrayArray(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Position[][]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][]> collectionInfo = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = PositionArrayArraySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void PositionArrayArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position[][] value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                this.PositionArraySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The default JsonTypeInfo for Position[][][].
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][][]> PositionArrayArrayArray
            => _PositionArrayArrayArray ?? (_PositionArrayArrayArray = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][][]>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][][])));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][][]> Create_PositionArrayArrayArray(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.Models.GeoJSON.Position[][][]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][][]> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::Pellaren.EEW.Models.GeoJSON.Position[][][]> collectionInfo = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = PositionArrayArrayArraySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void PositionArrayArrayArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.Models.GeoJSON.Position[][][] value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                this.PositionArrayArraySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The default JsonTypeInfo for IDictionary&lt;string, JsonElement&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>> IDictionaryStringJsonElement
            => _IDictionaryStringJsonElement ?? (_IDictionaryStringJsonElement = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>)));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>> Create_IDictionaryStringJsonElement(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>> collectionInfo = new()
                {
                    ObjectCreator = () => new global::System.Collections.Generic.Dictionary<string, global::System.Text.Json.JsonElement>(),
                    SerializeHandler = IDictionaryStringJsonElementSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateIDictionaryInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>, string, global::System.Text.Json.JsonElement>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void IDictionaryStringJsonElementSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement> value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::System.Text.Json.JsonElement> entry in value)
            {
                writer.WritePropertyName(entry.Key);
                global::System.Text.Json.JsonSerializer.Serialize(writer, entry.Value, JsonElement);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// The default JsonTypeInfo for IReadOnlyCollection&lt;JMASeisStation&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>> IReadOnlyCollectionJMASeisStation
            => _IReadOnlyCollectionJMASeisStation ?? (_IReadOnlyCollectionJMASeisStation = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>)));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>> Create_IReadOnlyCollectionJMASeisStation(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>> collectionInfo = new()
                {
                    ObjectCreator = null,
                    SerializeHandler = IReadOnlyCollectionJMASeisStationSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateIEnumerableInfo<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>, global::Pellaren.EEW.JMA.Map.JMASeisStation>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void IReadOnlyCollectionJMASeisStationSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation> value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            foreach (global::Pellaren.EEW.JMA.Map.JMASeisStation element in value)
            {
                this.JMASeisStationSerializeHandler(writer, element);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The default JsonTypeInfo for IReadOnlyDictionary&lt;string, JMASeisArea&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>> IReadOnlyDictionaryStringJMASeisArea
            => _IReadOnlyDictionaryStringJMASeisArea ?? (_IReadOnlyDictionaryStringJMASeisArea = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>)));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>> Create_IReadOnlyDictionaryStringJMASeisArea(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>> collectionInfo = new()
                {
                    ObjectCreator = () => new global::System.Collections.Generic.Dictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>(),
                    SerializeHandler = IReadOnlyDictionaryStringJMASeisAreaSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateIReadOnlyDictionaryInfo<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>, string, global::Pellaren.EEW.JMA.Map.JMASeisArea>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void IReadOnlyDictionaryStringJMASeisAreaSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea> value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::Pellaren.EEW.JMA.Map.JMASeisArea> entry in value)
            {
                writer.WritePropertyName(entry.Key);
                this.JMASeisAreaSerializeHandler(writer, entry.Value);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// The default JsonTypeInfo for JsonElement.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement> JsonElement
            => _JsonElement ?? (_JsonElement = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement>)Options.GetTypeInfo(typeof(global::System.Text.Json.JsonElement)));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement> Create_JsonElement(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Text.Json.JsonElement>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement> jsonTypeInfo))
            {
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::System.Text.Json.JsonElement>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.JsonElementConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// The default JsonTypeInfo for Int32.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> Int32
            => _Int32 ?? (_Int32 = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int)));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> Create_Int32(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> jsonTypeInfo))
            {
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<int>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.Int32Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// The default JsonTypeInfo for String.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> String
            => _String ?? (_String = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string)));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> Create_String(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> jsonTypeInfo))
            {
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<string>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.StringConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        protected override global::System.Text.Json.JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;
        private static readonly global::System.Text.Json.JsonSerializerOptions s_defaultOptions = new() { Converters = { new global::Pellaren.EEW.Models.GeoJSON.PositionConverter() } };

        /// <summary>
        /// The default <see cref="global::System.Text.Json.Serialization.JsonSerializerContext" /> associated with a default <see cref="global::System.Text.Json.JsonSerializerOptions" /> instance.
        /// </summary>
        public static global::Pellaren.EEW.JMA.Map.SerializerContext Default { get; } = new global::Pellaren.EEW.JMA.Map.SerializerContext(new global::System.Text.Json.JsonSerializerOptions(s_defaultOptions));

        private static readonly global::System.Text.Json.JsonEncodedText PropName_code = global::System.Text.Json.JsonEncodedText.Encode("code");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_name = global::System.Text.Json.JsonEncodedText.Encode("name");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_namekana = global::System.Text.Json.JsonEncodedText.Encode("namekana");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_furigana = global::System.Text.Json.JsonEncodedText.Encode("furigana");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_lat = global::System.Text.Json.JsonEncodedText.Encode("lat");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_lon = global::System.Text.Json.JsonEncodedText.Encode("lon");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_count = global::System.Text.Json.JsonEncodedText.Encode("count");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_pref = global::System.Text.Json.JsonEncodedText.Encode("pref");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_area = global::System.Text.Json.JsonEncodedText.Encode("area");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_city = global::System.Text.Json.JsonEncodedText.Encode("city");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_affi = global::System.Text.Json.JsonEncodedText.Encode("affi");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Latitude = global::System.Text.Json.JsonEncodedText.Encode("Latitude");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Longitude = global::System.Text.Json.JsonEncodedText.Encode("Longitude");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Altitude = global::System.Text.Json.JsonEncodedText.Encode("Altitude");

        /// <summary>
        /// The cached JsonTypeInfo for Position[].
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[]>? _PositionArray;

        /// <summary>
        /// The cached JsonTypeInfo for Position[][].
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][]>? _PositionArrayArray;

        /// <summary>
        /// The cached JsonTypeInfo for Position[][][].
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.Models.GeoJSON.Position[][][]>? _PositionArrayArrayArray;

        /// <summary>
        /// The cached JsonTypeInfo for IDictionary&lt;string, JsonElement&gt;.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>>? _IDictionaryStringJsonElement;

        /// <summary>
        /// The cached JsonTypeInfo for IReadOnlyCollection&lt;JMASeisStation&gt;.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>>? _IReadOnlyCollectionJMASeisStation;

        /// <summary>
        /// The cached JsonTypeInfo for IReadOnlyDictionary&lt;string, JMASeisArea&gt;.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>>? _IReadOnlyDictionaryStringJMASeisArea;

        /// <summary>
        /// The cached JsonTypeInfo for JsonElement.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Text.Json.JsonElement>? _JsonElement;

        /// <summary>
        /// The cached JsonTypeInfo for Int32.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int>? _Int32;

        /// <summary>
        /// The cached JsonTypeInfo for String.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string>? _String;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializerContext"/> class.
        /// </summary>
        public SerializerContext() : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializerContext"/> class.
        /// </summary>
        public SerializerContext(global::System.Text.Json.JsonSerializerOptions? options) : base(options)
        {
        }

        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(global::System.Text.Json.JsonSerializerOptions options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            global::System.Text.Json.Serialization.JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter is not null)
            {
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            jsonTypeInfo = null;
            return false;
        }

        private static global::System.Text.Json.Serialization.JsonConverter? GetRuntimeConverterForType(global::System.Type type, global::System.Text.Json.JsonSerializerOptions options)
        {
            for (int i = 0; i < options.Converters.Count; i++)
            {
                global::System.Text.Json.Serialization.JsonConverter? converter = options.Converters[i];
                if (converter?.CanConvert(type) == true)
                {
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            return null;
        }

        private static global::System.Text.Json.Serialization.JsonConverter ExpandConverter(global::System.Type type, global::System.Text.Json.Serialization.JsonConverter converter, global::System.Text.Json.JsonSerializerOptions options, bool validateCanConvert = true)
        {
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new global::System.InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            if (converter is global::System.Text.Json.Serialization.JsonConverterFactory factory)
            {
                converter = factory.CreateConverter(type, options)!;

                if (converter is null || converter is global::System.Text.Json.Serialization.JsonConverterFactory)
                {
                    throw new global::System.InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
                }
            }

            return converter;
        }
        /// <inheritdoc/>
        public override global::System.Text.Json.Serialization.Metadata.JsonTypeInfo? GetTypeInfo(global::System.Type type)
        {
            Options.TryGetTypeInfo(type, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo? typeInfo);
            return typeInfo;
        }
        global::System.Text.Json.Serialization.Metadata.JsonTypeInfo? global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver.GetTypeInfo(global::System.Type type, global::System.Text.Json.JsonSerializerOptions options)
        {
        if (type == typeof(double))
        {
            return Create_Double(options);
        }
        if (type == typeof(global::System.Nullable<double>))
        {
            return Create_NullableDouble(options);
        }
        if (type == typeof(double[]))
        {
            return Create_DoubleArray(options);
        }
        if (type == typeof(float))
        {
            return Create_Single(options);
        }
        if (type == typeof(global::Pellaren.EEW.JMA.Map.JMAAreaProperties))
        {
            return Create_JMAAreaProperties(options);
        }
        if (type == typeof(global::Pellaren.EEW.JMA.Map.JMASeisArea))
        {
            return Create_JMASeisArea(options);
        }
        if (type == typeof(global::Pellaren.EEW.JMA.Map.JMASeisCodedLocation<int>))
        {
            return Create_JMASeisCodedLocationInt32(options);
        }
        if (type == typeof(global::Pellaren.EEW.JMA.Map.JMASeisCodedLocation<string>))
        {
            return Create_JMASeisCodedLocationString(options);
        }
        if (type == typeof(global::Pellaren.EEW.JMA.Map.JMASeisStation))
        {
            return Create_JMASeisStation(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>))
        {
            return Create_FeatureJMAAreaProperties(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Feature<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>[]))
        {
            return Create_FeatureJMAAreaPropertiesArray(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.FeatureCollection<global::Pellaren.EEW.JMA.Map.JMAAreaProperties>))
        {
            return Create_FeatureCollectionJMAAreaProperties(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry))
        {
            return Create_Geometry(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Geometry[]))
        {
            return Create_GeometryArray(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.GeometryCollection))
        {
            return Create_GeometryCollection(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.LineString))
        {
            return Create_LineString(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.MultiLineString))
        {
            return Create_MultiLineString(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPoint))
        {
            return Create_MultiPoint(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.MultiPolygon))
        {
            return Create_MultiPolygon(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Point))
        {
            return Create_Point(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Polygon))
        {
            return Create_Polygon(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Position))
        {
            return Create_Position(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Position[]))
        {
            return Create_PositionArray(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][]))
        {
            return Create_PositionArrayArray(options);
        }
        if (type == typeof(global::Pellaren.EEW.Models.GeoJSON.Position[][][]))
        {
            return Create_PositionArrayArrayArray(options);
        }
        if (type == typeof(global::System.Collections.Generic.IDictionary<string, global::System.Text.Json.JsonElement>))
        {
            return Create_IDictionaryStringJsonElement(options);
        }
        if (type == typeof(global::System.Collections.Generic.IReadOnlyCollection<global::Pellaren.EEW.JMA.Map.JMASeisStation>))
        {
            return Create_IReadOnlyCollectionJMASeisStation(options);
        }
        if (type == typeof(global::System.Collections.Generic.IReadOnlyDictionary<string, global::Pellaren.EEW.JMA.Map.JMASeisArea>))
        {
            return Create_IReadOnlyDictionaryStringJMASeisArea(options);
        }
        if (type == typeof(global::System.Text.Json.JsonElement))
        {
            return Create_JsonElement(options);
        }
        if (type == typeof(int))
        {
            return Create_Int32(options);
        }
        if (type == typeof(string))
        {
            return Create_String(options);
        }
            return null;
        }
    }
}
