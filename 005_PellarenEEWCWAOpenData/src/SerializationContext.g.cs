#pragma warning disable 219, 162

namespace Pellaren.EEW.CWAOpenData
{
    internal sealed partial class SerializationContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        private void ShakingAreaSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.ShakingArea value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WriteString(PropName_AreaDesc, value.AreaDesc);
            writer.WriteString(PropName_CountyName, value.CountyName);
            writer.WriteString(PropName_InfoStatus, value.InfoStatus);
            writer.WriteString(PropName_AreaIntensity, value.AreaIntensity);
            writer.WritePropertyName(PropName_EqStation);
            EqStationArraySerializeHandler(writer, value.EqStations);

            writer.WriteEndObject();
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] ShakingAreaCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "AreaDesc",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "CountyName",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "InfoStatus",
                ParameterType = typeof(string),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = true
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "AreaIntensity",
                ParameterType = typeof(string),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "EqStations",
                ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EqStation[]),
                Position = 4,
                HasDefaultValue = false,
                DefaultValue = default(global::Pellaren.EEW.CWAOpenData.Model.EqStation[]),
                IsNullable = false
            }
        };
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]> ShakingAreaArray
        {
            get => _ShakingAreaArray ?? (_ShakingAreaArray = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[])));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]> Create_ShakingAreaArray(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = ShakingAreaArraySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo(
                    options,
                    objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ShakingAreaArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                ShakingAreaSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami> Tsunami
        {
            get => _Tsunami ?? (_Tsunami = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami)));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami> Create_Tsunami(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.Tsunami>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.CWAOpenData.Model.Tsunami>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.CWAOpenData.Model.Tsunami((string)args[0], (string)args[1], (string)args[2], (string)args[3], (int)args[4], (string)args[5], (global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo)args[6], (global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave)args[7]),
                    PropertyMetadataInitializer = _ => TsunamiPropInit(options),
                    ConstructorParameterMetadataInitializer = TsunamiCtorParamInit,
                    ConstructorAttributeProviderFactory = () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, new global::System.Type[]{typeof(string), typeof(string), typeof(string), typeof(string), typeof(int), typeof(string), typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo), typeof(global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave)}, null),
                    SerializeHandler = TsunamiSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo(
                    options,
                    objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] TsunamiPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[8];
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Tsunami)obj).ReportNo,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportNo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami).GetProperty("ReportNo", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Tsunami)obj).TsunamiNo,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TsunamiNo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami).GetProperty("TsunamiNo", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info1);
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Tsunami)obj).EarthquakeInfo,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EarthquakeInfo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami).GetProperty("EarthquakeInfo", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Tsunami)obj).TsunamiWave,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TsunamiWave",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami).GetProperty("TsunamiWave", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave>(options, info3);
            properties[3].IsGetNullable = false;
            properties[3].IsSetNullable = false;
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).ReportType,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportType",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("ReportType", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info4);
            properties[4].IsGetNullable = false;
            properties[4].IsSetNullable = false;
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).ReportColor,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportColor",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("ReportColor", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info5);
            properties[5].IsGetNullable = false;
            properties[5].IsSetNullable = false;
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).ReportContent,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ReportContent",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("ReportContent", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info6);
            properties[6].IsGetNullable = false;
            properties[6].IsSetNullable = false;
            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.CWAReport)obj).Web,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Web",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.CWAReport).GetProperty("Web", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info7);
            properties[7].IsGetNullable = false;
            properties[7].IsSetNullable = false;
            return properties;
        }
        private void TsunamiSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.Tsunami value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            writer.WriteString(PropName_ReportNo, value.ReportNo);
            writer.WriteNumber(PropName_TsunamiNo, value.TsunamiNo);
            writer.WritePropertyName(PropName_EarthquakeInfo);
            EarthquakeInfoSerializeHandler(writer, value.EarthquakeInfo);
            writer.WritePropertyName(PropName_TsunamiWave);
            TsunamiWaveSerializeHandler(writer, value.TsunamiWave);
            writer.WriteString(PropName_ReportType, value.ReportType);
            writer.WriteString(PropName_ReportColor, value.ReportColor);
            writer.WriteString(PropName_ReportContent, value.ReportContent);
            writer.WriteString(PropName_Web, value.Web);

            writer.WriteEndObject();
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] TsunamiCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "ReportColor",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "ReportContent",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "ReportNo",
                ParameterType = typeof(string),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "ReportType",
                ParameterType = typeof(string),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "TsunamiNo",
                ParameterType = typeof(int),
                Position = 4,
                HasDefaultValue = false,
                DefaultValue = default(int),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "Web",
                ParameterType = typeof(string),
                Position = 5,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "EarthquakeInfo",
                ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
                Position = 6,
                HasDefaultValue = false,
                DefaultValue = default(global::Pellaren.EEW.CWAOpenData.Model.EarthquakeInfo),
                IsNullable = false
            },
            new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
            {
                Name = "TsunamiWave",
                ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave),
                Position = 7,
                HasDefaultValue = false,
                DefaultValue = default(global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave),
                IsNullable = false
            }
        };
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami[]> TsunamiArray
        {
            get => _TsunamiArray ?? (_TsunamiArray = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami[]>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.Tsunami[])));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami[]> Create_TsunamiArray(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.Tsunami[]>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Tsunami[]> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::Pellaren.EEW.CWAOpenData.Model.Tsunami[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = TsunamiArraySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateArrayInfo(
                    options,
                    objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void TsunamiArraySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.Tsunami[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                TsunamiSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave> TsunamiWave
        {
            get => _TsunamiWave ?? (_TsunamiWave = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.TsunamiWave)));
        }
    }
}
