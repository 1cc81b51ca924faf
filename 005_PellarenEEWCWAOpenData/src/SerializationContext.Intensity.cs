using System.CodeDom.Compiler;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.CWAOpenData;

[JsonSerializable(typeof(Model.CWAResult))]
[JsonSourceGenerationOptions(
	Converters = [typeof(NonstandardDateTimeJsonConverter)]
)]
[GeneratedCode("System.Text.Json.SourceGeneration", "9.0.11.2809")]
internal sealed partial class SerializationContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] GroundMotionVectorPropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[5];

        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector)obj).Unit,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Unit",
                JsonPropertyName = "unit",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector).GetProperty("Unit", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            })!;
        properties[0].IsGetNullable = false;
        properties[0].IsSetNullable = false;

        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<float>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector)obj).EWComponent,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EWComponent",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector).GetProperty("EWComponent", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(float), global::System.Array.Empty<global::System.Type>(), null),
            })!;

        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<float>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector)obj).NSComponent,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "NSComponent",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector).GetProperty("NSComponent", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(float), global::System.Array.Empty<global::System.Type>(), null),
            })!;

        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<float>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector)obj).VComponent,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "VComponent",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector).GetProperty("VComponent", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(float), global::System.Array.Empty<global::System.Type>(), null),
            })!;

        properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<float>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector)obj).IntScaleValue,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IntScaleValue",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector).GetProperty("IntScaleValue", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(float), global::System.Array.Empty<global::System.Type>(), null),
            })!;

        return properties;
    }

    private void GroundMotionVectorSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.GroundMotionVector value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        writer.WriteString(PropName_unit, value.Unit);
        writer.WriteNumber(PropName_EWComponent, value.EWComponent);
        writer.WriteNumber(PropName_NSComponent, value.NSComponent);
        writer.WriteNumber(PropName_VComponent, value.VComponent);
        writer.WriteNumber(PropName_IntScaleValue, value.IntScaleValue);
        writer.WriteEndObject();
    }

    private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] GroundMotionVectorCtorParamInit() => [
        new()
        {
            Name = "Unit",
            ParameterType = typeof(string),
            Position = 0,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false,
        },
        new()
        {
            Name = "EWComponent",
            ParameterType = typeof(float),
            Position = 1,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false,
        },
        new()
        {
            Name = "NSComponent",
            ParameterType = typeof(float),
            Position = 2,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false,
        },
        new()
        {
            Name = "VComponent",
            ParameterType = typeof(float),
            Position = 3,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false,
        },
        new()
        {
            Name = "IntScaleValue",
            ParameterType = typeof(float),
            Position = 4,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false,
        }];

    public JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Intensity> Intensity
    {
        get => _Intensity ??= (JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Intensity>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.Intensity));
    }

    private JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Intensity> Create_Intensity(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.Intensity>(options, out JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.Intensity> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.CWAOpenData.Model.Intensity> objectInfo = new()
            {
                ObjectCreator = null,
                ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.CWAOpenData.Model.Intensity(
                    (global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[])args[0]),
                PropertyMetadataInitializer = _ => IntensityPropInit(options),
                ConstructorParameterMetadataInitializer = IntensityCtorParamInit,
                ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Intensity).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, [typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[])], null),
                SerializeHandler = IntensitySerializeHandler
            };

            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.CWAOpenData.Model.Intensity>(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] IntensityPropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[1];

        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.Intensity),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.Intensity)obj).ShakingAreas,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ShakingAreas",
                JsonPropertyName = "ShakingArea",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.Intensity).GetProperty("ShakingAreas", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]), global::System.Array.Empty<global::System.Type>(), null),
            })!;
        properties[0].IsGetNullable = false;
        properties[0].IsSetNullable = false;

        return properties;
    }

    private void IntensitySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Pellaren.EEW.CWAOpenData.Model.Intensity value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        writer.WritePropertyName(PropName_ShakingArea);
        ShakingAreaArraySerializeHandler(writer, value.ShakingAreas);
        writer.WriteEndObject();
    }

    private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] IntensityCtorParamInit() => [
        new()
        {
            Name = "ShakingAreas",
            ParameterType = typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea[]),
            Position = 0,
            HasDefaultValue = false,
            DefaultValue = null,
            IsNullable = false,
        }];

    public JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea> ShakingArea
    {
        get => _ShakingArea ??= (JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea>)Options.GetTypeInfo(typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea));
    }

    private JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea> Create_ShakingArea(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea>(options, out JsonTypeInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea> objectInfo = new()
            {
                ObjectCreator = null,
                ObjectWithParameterizedConstructorCreator = static args => new global::Pellaren.EEW.CWAOpenData.Model.ShakingArea(
                    (string)args[0],
                    (string)args[1],
                    (string)args[2],
                    (string)args[3],
                    (global::Pellaren.EEW.CWAOpenData.Model.EqStation[])args[4]),
                PropertyMetadataInitializer = _ => ShakingAreaPropInit(options),
                ConstructorParameterMetadataInitializer = ShakingAreaCtorParamInit,
                ConstructorAttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, [typeof(string), typeof(string), typeof(string), typeof(string), typeof(global::Pellaren.EEW.CWAOpenData.Model.EqStation[])], null),
                SerializeHandler = ShakingAreaSerializeHandler
            };

            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Pellaren.EEW.CWAOpenData.Model.ShakingArea>(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] ShakingAreaPropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[5];

        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.ShakingArea)obj).AreaDesc,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AreaDesc",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea).GetProperty("AreaDesc", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            })!;
        properties[0].IsGetNullable = false;
        properties[0].IsSetNullable = false;

        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.ShakingArea)obj).CountyName,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CountyName",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea).GetProperty("CountyName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            })!;
        properties[1].IsGetNullable = false;
        properties[1].IsSetNullable = false;

        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.ShakingArea)obj).InfoStatus,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "InfoStatus",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea).GetProperty("InfoStatus", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            })!;

        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.ShakingArea)obj).AreaIntensity,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AreaIntensity",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea).GetProperty("AreaIntensity", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            })!;
        properties[3].IsGetNullable = false;
        properties[3].IsSetNullable = false;

        properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Pellaren.EEW.CWAOpenData.Model.EqStation[]>(
            options,
            new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Pellaren.EEW.CWAOpenData.Model.EqStation[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea),
                Converter = null,
                Getter = static obj => ((global::Pellaren.EEW.CWAOpenData.Model.ShakingArea)obj).EqStations,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EqStations",
                JsonPropertyName = "EqStation",
                AttributeProviderFactory = static () => typeof(global::Pellaren.EEW.CWAOpenData.Model.ShakingArea).GetProperty("EqStations", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(global::Pellaren.EEW.CWAOpenData.Model.EqStation[]), global::System.Array.Empty<global::System.Type>(), null),
            })!;
        properties[4].IsGetNullable = false;
        properties[4].IsSetNullable = false;

        return properties;
    }
}
