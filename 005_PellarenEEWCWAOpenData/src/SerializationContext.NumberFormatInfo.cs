/*
 * Describes the public properties of System.Globalization.NumberFormatInfo to System.Text.Json, so
 * the serializer can read and write that type through this partial SerializationContext. The one
 * method fills a 28-slot array. For each property it builds a JsonPropertyInfoValues record whose
 * getter and setter lambdas cast the boxed object back to NumberFormatInfo, then binds that record
 * to the caller's JsonSerializerOptions with JsonMetadataServices.CreatePropertyInfo. Each record
 * leaves Converter, IgnoreCondition, NumberHandling and JsonPropertyName null, so the options
 * decide them. Slot order sets the order in which properties are written, and every slot depends
 * on the same options instance.
 */
namespace Pellaren.EEW.CWAOpenData
{
internal sealed partial class SerializationContext : System.Text.Json.Serialization.JsonSerializerContext, System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
{
    /// <summary>
    /// Builds the property list for NumberFormatInfo against the given options and returns it. All
    /// records here are configured alike and differ in property name, type, and whether a setter
    /// exists. Each call makes new JsonPropertyInfo objects tied to the options passed in. Entries
    /// built for one options instance should not be mixed with another, because converters and
    /// naming come from the options at creation time.
    /// </summary>
    private static System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] NumberFormatInfoPropInit(System.Text.Json.JsonSerializerOptions options)
    {
        // The array has exactly 28 slots, filled below at indexes 0 through 27. Adding a property
        // without enlarging it throws IndexOutOfRangeException. Removing one without shrinking it
        // leaves a null slot at the end of the returned array.
        System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] properties = new System.Text.Json.Serialization.Metadata.JsonPropertyInfo[28];

        // Only PropertyName is given, so the JSON key is that name after any naming policy in the
        // options. For example, a camelCase policy turns it into "currencyDecimalDigits". The
        // NumberFormatInfo setter accepts 0 to 99 and throws ArgumentOutOfRangeException
        // otherwise, so a JSON value of 100 fails deserialization at this property.
        var info0 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyDecimalDigits,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyDecimalDigits = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CurrencyDecimalDigits",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("CurrencyDecimalDigits", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // The explicit type argument int must match the record's type argument, because
        // CreatePropertyInfo takes a JsonPropertyInfoValues of that same T.
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info0);

        // The AttributeProviderFactory lambda runs only when attribute data is asked for. It finds
        // the property by name among instance members, with return type string and an empty
        // index-parameter list, which rules out indexers. The value! in the setter only silences
        // the nullable warning. If a JSON null reaches it, the NumberFormatInfo setter rejects it
        // with ArgumentNullException.
        var info1 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyDecimalSeparator,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyDecimalSeparator = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CurrencyDecimalSeparator",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("CurrencyDecimalSeparator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Together with index 0, this shapes currency output. With 2 digits, "." as separator and
        // "," for groups, 1234.5 formats as 1,234.50.
        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info1);

        // Sits between digit groups in currency output. How many digits each group holds comes
        // from CurrencyGroupSizes at index 3.
        var info2 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyGroupSeparator,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyGroupSeparator = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CurrencyGroupSeparator",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("CurrencyGroupSeparator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // If this name is changed, the key in existing JSON no longer matches, and the stored
        // separator is left at whatever the instance already had.
        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info2);

        // The record is typed int[] while CreatePropertyInfo below uses int[]?. Nullable
        // annotations on reference types do not change the runtime type, so both describe the same
        // property. The options' collection converter handles it as a JSON array such as [3,2].
        var info3 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int[]>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyGroupSizes,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyGroupSizes = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CurrencyGroupSizes",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("CurrencyGroupSizes", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int[]), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Group sizes run leftward from the decimal point, and the last size repeats. For example,
        // [3,2] turns 123456789 into 12,34,56,789. The setter requires every element to lie in 1
        // to 9, allows 0 only as the last element, and throws ArgumentException otherwise.
        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int[]?>(options, info3);

        // The pattern is an index, not text, so it travels as a plain JSON number. The setter
        // accepts 0 to 16 and throws ArgumentOutOfRangeException for anything else, such as 17.
        var info4 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyNegativePattern,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyNegativePattern = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CurrencyNegativePattern",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("CurrencyNegativePattern", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 4 sits between the group sizes and the positive pattern, matching the alphabetical
        // order used throughout.
        properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info4);

        // The setter accepts 0 to 3. With pattern 0, symbol "$" and 2 decimal digits, the value 5
        // formats as $5.00. With pattern 2 it becomes $ 5.00.
        var info5 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyPositivePattern,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).CurrencyPositivePattern = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CurrencyPositivePattern",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("CurrencyPositivePattern", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Both currency pattern slots are plain ints. Without NumberHandling set here, quoted
        // numbers like "2" are read only if the options allow reading numbers from strings.
        properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info5);

        // Used wherever a currency pattern places its symbol, so it pairs with the patterns at
        // indexes 4 and 5.
        var info6 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).CurrencySymbol,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).CurrencySymbol = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CurrencySymbol",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("CurrencySymbol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 6 closes the currency group of properties, which fill indexes 0 through 6.
        properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info6);

        // DigitShapes is an enum. The default converter writes its underlying number, for example
        // DigitShapes.None as 1, unless the options register a string enum converter, in which
        // case "None" is written instead. Reading must use the same options, or the value type
        // will not match.
        var info7 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Globalization.DigitShapes>
        {
            // These three flags mark the member as a public, non-virtual property rather than a
            // field. The serializer reads them as a description of the member and does not check
            // them against the type.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).DigitSubstitution,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).DigitSubstitution = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "DigitSubstitution",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("DigitSubstitution", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Globalization.DigitShapes), global::System.Array.Empty<global::System.Type>(), null),
        };
        // The setter for DigitSubstitution throws ArgumentException for a number that is not one
        // of the enum's defined members.
        properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Globalization.DigitShapes>(options, info7);

        // Setter is null because IsReadOnly cannot be assigned. The value appears in serialized
        // output, but an IsReadOnly key in incoming JSON is not applied. Whether a deserialized
        // instance is read-only therefore does not come from the JSON. If that instance is
        // read-only, every setter in this list throws InvalidOperationException.
        var info8 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).IsReadOnly,
            Setter = null,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsReadOnly",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("IsReadOnly", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };
        // A getter-only entry still takes a slot. Removing it would shift every later index by one
        // and require shrinking the array to 27.
        properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info8);

        // Written when double.NaN or float.NaN is formatted and recognised when parsing. For the
        // invariant culture it is the text "NaN".
        var info9 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NaNSymbol,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NaNSymbol = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NaNSymbol",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NaNSymbol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // String entries share one converter from the options. Changing the string converter in
        // the options changes all fifteen string properties at once.
        properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info9);

        // The element type string? lets a JSON null appear inside the array. The NumberFormatInfo
        // setter, however, requires exactly ten entries, one for each digit 0 through 9, and
        // throws for any other count or for a null element.
        var info10 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?[]>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NativeDigits,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NativeDigits = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NativeDigits",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NativeDigits", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string[]), global::System.Array.Empty<global::System.Type>(), null),
        };
        // The attribute lookup in the record above searches for typeof(string[]), while the
        // annotated string?[] is the same runtime type, so the lookup still finds the property.
        properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?[]>(options, info10);

        // Used when negative infinity is formatted or parsed. A value set here is taken as given.
        var info11 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NegativeInfinitySymbol,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NegativeInfinitySymbol = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NegativeInfinitySymbol",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NegativeInfinitySymbol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 11 is written before NegativeSign because the order is alphabetical by property
        // name.
        properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info11);

        // Shared by formatting and parsing of negative numbers. The patterns at indexes 4, 17 and
        // 22 decide where the sign is placed.
        var info12 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NegativeSign,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NegativeSign = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NegativeSign",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NegativeSign", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // A null coming from JSON fails at this setter like the other strings, so a document with
        // "NegativeSign": null cannot be read back.
        properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info12);

        // The setter accepts 0 to 99, and the value is the default precision for the "N" format.
        // With 2 digits, 1234.5678 formats as 1,234.57 after rounding.
        var info13 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NumberDecimalDigits,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NumberDecimalDigits = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NumberDecimalDigits",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NumberDecimalDigits", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 13 opens the plain-number group of properties at indexes 13 through 17, which
        // mirrors the currency group.
        properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info13);

        // Affects parsing as well as formatting. A value set here that differs from
        // NumberGroupSeparator is what lets parsing tell decimals from groups.
        var info14 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NumberDecimalSeparator,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NumberDecimalSeparator = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NumberDecimalSeparator",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NumberDecimalSeparator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Each entry is built with the same options, so a property naming policy applies evenly to
        // every slot.
        properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info14);

        // Pairs with NumberGroupSizes at index 16. A group separator of "." with a decimal
        // separator of "," gives 1.234,5 for 1234.5.
        var info15 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NumberGroupSeparator,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NumberGroupSeparator = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NumberGroupSeparator",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NumberGroupSeparator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Keys are matched by the options' case-sensitivity setting, so "numbergroupseparator"
        // only binds here if case-insensitive matching is on.
        properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info15);

        // Follows the same rules as the currency sizes at index 3. The invariant culture uses [3],
        // which gives 1,234,567 for 1234567.
        var info16 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int[]>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NumberGroupSizes,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NumberGroupSizes = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NumberGroupSizes",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NumberGroupSizes", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int[]), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Like index 3, this entry has a different nullable annotation in the record and in the
        // call, but the runtime type is the same.
        properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int[]?>(options, info16);

        // The setter accepts 0 to 4. Pattern 1 puts the sign directly before the number, so -5
        // formats as -5. Pattern 0 wraps the number in parentheses instead, giving (5).
        var info17 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).NumberNegativePattern,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).NumberNegativePattern = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NumberNegativePattern",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("NumberNegativePattern", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Slot 17 ends the plain-number group, and the percent group takes the next six indexes.
        properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info17);

        // The setter accepts 0 to 99. With 2 digits, 0.125 formats as 12.50 % under the invariant
        // culture's "P" format.
        var info18 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PercentDecimalDigits,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PercentDecimalDigits = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentDecimalDigits",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PercentDecimalDigits", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Percent values are scaled by 100 when formatted, but that scaling is unaffected by this
        // digit count.
        properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info18);

        // Used only by percent formatting. It can differ from NumberDecimalSeparator at index 14
        // without affecting plain numbers.
        var info19 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PercentDecimalSeparator,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PercentDecimalSeparator = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentDecimalSeparator",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PercentDecimalSeparator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 19 keeps the percent entries together, so reordering them changes only the order
        // in the JSON output.
        properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info19);

        // Separates groups in percent output, using the sizes at index 21.
        var info20 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PercentGroupSeparator,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PercentGroupSeparator = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentGroupSeparator",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PercentGroupSeparator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Like every string slot, an omitted key leaves the instance's own value in place, because
        // this setter runs only for keys present in the JSON.
        properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info20);

        // The setter enforces the same element rules as the other two group-size arrays. For
        // example, [3,0] stops grouping after the first three digits.
        var info21 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int[]>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PercentGroupSizes,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PercentGroupSizes = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentGroupSizes",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PercentGroupSizes", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int[]), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Three group-size slots (3, 16, 21) exist because NumberFormatInfo keeps separate sizes
        // for currency, numbers and percentages.
        properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int[]?>(options, info21);

        // The setter accepts 0 to 11 and throws ArgumentOutOfRangeException outside that range.
        var info22 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PercentNegativePattern,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PercentNegativePattern = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentNegativePattern",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PercentNegativePattern", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Sign placement in negative percentages also depends on NegativeSign at index 12, so both
        // values must agree for round-tripped output to match.
        properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info22);

        // The setter accepts 0 to 3. Pattern 0 gives "12.50 %" and pattern 1 gives "12.50%" for
        // 0.125 with 2 digits.
        var info23 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PercentPositivePattern,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PercentPositivePattern = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentPositivePattern",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PercentPositivePattern", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 23 is the last pattern slot. The five pattern slots are 4, 5, 17, 22 and 23.
        properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info23);

        // Placed where the percent patterns at indexes 22 and 23 put the symbol.
        var info24 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PercentSymbol,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PercentSymbol = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentSymbol",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PercentSymbol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 24 is followed by PerMilleSymbol, which has no pattern or digit count of its own
        // in this list.
        properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info24);

        // Written by the ‰ specifier in custom format strings, which scales the value by 1000.
        var info25 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PerMilleSymbol,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PerMilleSymbol = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PerMilleSymbol",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PerMilleSymbol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // With the NumberHandling and Converter entries left null, any per-property behaviour must
        // come from the options, since no attributes are set here.
        properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info25);

        // Used when positive infinity is formatted or parsed, and paired with
        // NegativeInfinitySymbol at index 11.
        var info26 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PositiveInfinitySymbol,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PositiveInfinitySymbol = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PositiveInfinitySymbol",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PositiveInfinitySymbol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 26 precedes the last slot, so the two infinity symbols and NaNSymbol are the only
        // special-value strings in the list.
        properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info26);

        // Used to recognise an explicit plus sign when parsing. Invariant formatting of positive
        // numbers does not add it.
        var info27 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::System.Globalization.NumberFormatInfo),
            Converter = null,
            Getter = static obj => ((global::System.Globalization.NumberFormatInfo)obj).PositiveSign,
            Setter = static (obj, value) => ((global::System.Globalization.NumberFormatInfo)obj).PositiveSign = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PositiveSign",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::System.Globalization.NumberFormatInfo).GetProperty("PositiveSign", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Index 27 is the last slot and fills the array completely, so the returned array has no
        // null entries.
        properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info27);

        // The caller receives the array as built. Which properties appear, their order and their
        // JSON names are all fixed by the slots above together with the options.
        return properties;
    }
}
}
