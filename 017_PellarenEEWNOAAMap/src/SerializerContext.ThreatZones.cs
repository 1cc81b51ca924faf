#pragma warning disable CS0162, CS8509

using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.NOAA.Map {
    internal sealed partial class SerializerContext : JsonSerializerContext, IJsonTypeInfoResolver {
        /// <summary>
        /// Writes a NWSForecastZoneProperties as one flat JSON object with ten members in a fixed
        /// order, using the PropName_ fields for member names instead of looking up property
        /// metadata at write time.
        /// </summary>
        private void NWSForecastZonePropertiesSerializeHandler(Utf8JsonWriter writer, NWSForecastZoneProperties value) {
            // A null record becomes the JSON literal null rather than an empty object, so readers
            // must expect null where this type appears.
            if (value is null) {
                writer.WriteNullValue();
                return;
            }

            // Members are written in the same order as the constructor parameters, except that the
            // FE_AREA name carries the CardinalArea value and so does not share its property's
            // name.
            writer.WriteStartObject();
            writer.WriteString(PropName_STATE, value.State);
            writer.WriteString(PropName_CWA, value.CWA);
            writer.WriteString(PropName_TIME_ZONE, value.TimeZone);
            writer.WriteString(PropName_FE_AREA, value.CardinalArea);
            writer.WriteString(PropName_ZONE, value.Zone);
            writer.WriteString(PropName_NAME, value.Name);
            writer.WriteString(PropName_STATE_ZONE, value.StateZone);
            // Longitude is written before Latitude here, and the parameter array below keeps that
            // order (positions 7 and 8). The tsunami zone type uses the opposite order, so the two
            // types must not be aligned by position.
            writer.WriteNumber(PropName_LON, value.Longitude);
            writer.WriteNumber(PropName_LAT, value.Latitude);
            writer.WriteString(PropName_SHORTNAME, value.ShortName);
            writer.WriteEndObject();
        }
        /// <summary>
        /// Describes the ten constructor parameters of NWSForecastZoneProperties for reading. None
        /// has a default or accepts null, so each must be supplied. Positions 0 to 9 fix where each
        /// bound JSON value lands in the argument array passed to the constructor.
        /// </summary>
        private static JsonParameterInfoValues[] NWSForecastZonePropertiesCtorParamInit() => [
            new() {
                Name = "State",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "CWA",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "TimeZone",
                ParameterType = typeof(string),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "CardinalArea",
                ParameterType = typeof(string),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "Zone",
                ParameterType = typeof(string),
                Position = 4,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "Name",
                ParameterType = typeof(string),
                Position = 5,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "StateZone",
                ParameterType = typeof(string),
                Position = 6,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "Longitude",
                ParameterType = typeof(float),
                Position = 7,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "Latitude",
                ParameterType = typeof(float),
                Position = 8,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "ShortName",
                ParameterType = typeof(string),
                Position = 9,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            ];
        /// <summary>
        /// Builds the type info for PTWCTsunamiThreatZone using the given options, which are
        /// captured so the lazily built property list uses the same options.
        /// </summary>
        private JsonTypeInfo<PTWCTsunamiThreatZone> Create_PTWCTsunamiThreatZone(JsonSerializerOptions f) {
            JsonSerializerOptions options = f;
            // If the options hold a converter registered at runtime for this type, its type info
            // is used as is and none of the metadata below is built.
            if (!TryGetTypeInfoForRuntimeCustomConverter<PTWCTsunamiThreatZone>(options, out JsonTypeInfo<PTWCTsunamiThreatZone>? jsonTypeInfo)) {
                // ObjectCreator is null, so the type can be created only through its six-argument
                // constructor. For example,
                // {"location":"A","name":"B","FIPS":"C","ISO":"D","lat":1.5,"lon":2.0} fills
                // args[0..3] with the strings, args[4] = 1.5f as Latitude and args[5] = 2.0f as
                // Longitude. The unboxing casts throw if a slot holds a value of another type.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<PTWCTsunamiThreatZone>(options, new() {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new PTWCTsunamiThreatZone((string)args[0], (string)args[1], (string)args[2], (string)args[3], (float)args[4], (float)args[5]),
                    PropertyMetadataInitializer = _ => PTWCTsunamiThreatZonePropInit(options),
                    ConstructorParameterMetadataInitializer = PTWCTsunamiThreatZoneCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZone).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, [typeof(string), typeof(string), typeof(string), typeof(string), typeof(float), typeof(float)], modifiers: null),
                    SerializeHandler = PTWCTsunamiThreatZoneSerializeHandler,
                });
                // Sets no number handling on this type itself, so parsing of the two float members
                // follows the property and options settings.
                jsonTypeInfo.NumberHandling = null;
            }
            // Done on both branches, so even a runtime-converter type info is marked as coming
            // from this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Lists the six readable properties of PTWCTsunamiThreatZone in the order Location, Name,
        /// FIPS, ISO, Latitude, Longitude. This matches the constructor parameter positions.
        /// </summary>
        private static JsonPropertyInfo[] PTWCTsunamiThreatZonePropInit(JsonSerializerOptions f) {
            // Each setter throws InvalidOperationException, so property values reach an instance
            // only through constructor arguments, never by assignment after creation.
            var properties = new JsonPropertyInfo[6];
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(f, new() {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PTWCTsunamiThreatZone),
                Converter = null,
                Getter = static obj => ((PTWCTsunamiThreatZone)obj).Location,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default(global::System.Text.Json.Serialization.JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(global::System.Text.Json.Serialization.JsonNumberHandling?),
                PropertyName = "Location",
                JsonPropertyName = "location",
                AttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZone).GetProperty("Location", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            });
            // The four string properties are marked non-nullable on get and set. The two float
            // entries skip this step because a value type cannot hold null.
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(f, new() {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PTWCTsunamiThreatZone),
                Converter = null,
                Getter = static obj => ((PTWCTsunamiThreatZone)obj).Name,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default(global::System.Text.Json.Serialization.JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(global::System.Text.Json.Serialization.JsonNumberHandling?),
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZone).GetProperty("Name", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            });
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;
            // FIPS and ISO have no explicit JSON name, so their JSON name is taken from
            // PropertyName under the options' naming rules. The other four map to the lowercase
            // names location, name, lat and lon.
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(f, new() {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PTWCTsunamiThreatZone),
                Converter = null,
                Getter = static obj => ((PTWCTsunamiThreatZone)obj).FIPS,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default(global::System.Text.Json.Serialization.JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(global::System.Text.Json.Serialization.JsonNumberHandling?),
                PropertyName = "FIPS",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZone).GetProperty("FIPS", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            });
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;
            properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(f, new() {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PTWCTsunamiThreatZone),
                Converter = null,
                Getter = static obj => ((PTWCTsunamiThreatZone)obj).ISO,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default(global::System.Text.Json.Serialization.JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(global::System.Text.Json.Serialization.JsonNumberHandling?),
                PropertyName = "ISO",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZone).GetProperty("ISO", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            });
            properties[3].IsGetNullable = false;
            properties[3].IsSetNullable = false;
            // Latitude maps to "lat" and Longitude to "lon". These must agree with the
            // PropName_lat and PropName_lon names used by the write routine below, or written JSON
            // will not read back.
            properties[4] = JsonMetadataServices.CreatePropertyInfo<float>(f, new() {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PTWCTsunamiThreatZone),
                Converter = null,
                Getter = static obj => ((PTWCTsunamiThreatZone)obj).Latitude,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default(global::System.Text.Json.Serialization.JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(global::System.Text.Json.Serialization.JsonNumberHandling?),
                PropertyName = "Latitude",
                JsonPropertyName = "lat",
                AttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZone).GetProperty("Latitude", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(float), Array.Empty<Type>(), modifiers: null),
            });
            properties[5] = JsonMetadataServices.CreatePropertyInfo<float>(f, new() {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PTWCTsunamiThreatZone),
                Converter = null,
                Getter = static obj => ((PTWCTsunamiThreatZone)obj).Longitude,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default(global::System.Text.Json.Serialization.JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(global::System.Text.Json.Serialization.JsonNumberHandling?),
                PropertyName = "Longitude",
                JsonPropertyName = "lon",
                AttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZone).GetProperty("Longitude", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, typeof(float), Array.Empty<Type>(), modifiers: null),
            });
            // The array is returned fully filled, with six slots for six properties. Adding a
            // property means resizing the array and adding a constructor parameter at the matching
            // position.
            return properties;
        }
        /// <summary>
        /// Writes a PTWCTsunamiThreatZone as a flat JSON object, or as null for a null instance,
        /// without going through the property metadata above.
        /// </summary>
        private void PTWCTsunamiThreatZoneSerializeHandler(Utf8JsonWriter writer, PTWCTsunamiThreatZone value) {
            if (value is null) {
                writer.WriteNullValue();
                return;
            }

            // Output order is location, name, FIPS, ISO, lat, lon, the same as the property list
            // and the constructor positions.
            writer.WriteStartObject();
            writer.WriteString(PropName_location, value.Location);
            writer.WriteString(PropName_name, value.Name);
            writer.WriteString(PropName_FIPS, value.FIPS);
            writer.WriteString(PropName_ISO, value.ISO);
            // The floats are written as JSON numbers, so a reader with default number handling
            // gets numbers, not quoted strings.
            writer.WriteNumber(PropName_lat, value.Latitude);
            writer.WriteNumber(PropName_lon, value.Longitude);
            writer.WriteEndObject();
        }
        /// <summary>
        /// Gives the six constructor parameters of PTWCTsunamiThreatZone. Latitude is at position 4
        /// and Longitude at position 5, matching the args[4] and args[5] casts in the creator
        /// delegate. None is optional or nullable.
        /// </summary>
        private static JsonParameterInfoValues[] PTWCTsunamiThreatZoneCtorParamInit() => [
            new() {
                Name = "Location",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "Name",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "FIPS",
                ParameterType = typeof(string),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "ISO",
                ParameterType = typeof(string),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "Latitude",
                ParameterType = typeof(float),
                Position = 4,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            new() {
                Name = "Longitude",
                ParameterType = typeof(float),
                Position = 5,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false
            },
            ];
        /// <summary>
        /// Builds the type info for PTWCTsunamiThreatZoneProperties the same way as for the zone
        /// type, but with a nine-argument constructor.
        /// </summary>
        private JsonTypeInfo<PTWCTsunamiThreatZoneProperties> Create_PTWCTsunamiThreatZoneProperties(JsonSerializerOptions f) {
            JsonSerializerOptions options = f;
            // A runtime converter registered in the options for this type takes precedence, and
            // the metadata below is then skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<PTWCTsunamiThreatZoneProperties>(options, out JsonTypeInfo<PTWCTsunamiThreatZoneProperties>? jsonTypeInfo)) {
                // All nine constructor arguments are strings, cast from args[0] through args[8] in
                // parameter order. With no ObjectCreator, instances come only from this
                // constructor, and its parameter array must list nine positions in the same order.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<PTWCTsunamiThreatZoneProperties>(options, new() {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new PTWCTsunamiThreatZoneProperties((string)args[0], (string)args[1], (string)args[2], (string)args[3], (string)args[4], (string)args[5], (string)args[6], (string)args[7], (string)args[8]),
                    PropertyMetadataInitializer = _ => PTWCTsunamiThreatZonePropertiesPropInit(options),
                    ConstructorParameterMetadataInitializer = PTWCTsunamiThreatZonePropertiesCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(PTWCTsunamiThreatZoneProperties).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, binder: null, [typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string)], modifiers: null),
                    SerializeHandler = PTWCTsunamiThreatZonePropertiesSerializeHandler,
                });
                // No number handling is set at the type level, because this type's constructor
                // takes only strings.
                jsonTypeInfo.NumberHandling = null;
            }
            // Links the returned info to this context on both paths, just as the zone type does.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
