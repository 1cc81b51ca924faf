/*
 * Sets up the System.Text.Json serializer context for the earthquake and tsunami report model. It
 * has three parts: an options template that carries NonstandardDateTimeJsonConverter, a single
 * Default context built over a copy of that template, and a table of pre-escaped JSON property
 * names. Every one of these is static readonly, so it is built once when the type is initialized
 * and shared by all callers. The options set no naming policy and no case-insensitive matching, so
 * each name is used with exactly the spelling encoded below. Besides the report fields, the table
 * also holds the public property names of the System.Globalization types Calendar, CultureInfo,
 * CompareInfo, SortVersion, DateTimeFormatInfo, NumberFormatInfo and TextInfo.
 */
using System.CodeDom.Compiler;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Pellaren.EEW.CWAOpenData.Model;
//HintName: SerializationContext.cs
#nullable enable annotations

#pragma warning disable 219 // Suppress unused variables warning for methods only used in fast-path serialization methods.
#pragma warning disable IL2026 // Suppress warning about calling methods with RequiresUnreferencedCodeAttribute
namespace Pellaren.EEW.CWAOpenData
{
    internal sealed partial class SerializationContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Template options whose only setting is one entry in Converters,
        /// NonstandardDateTimeJsonConverter. Converters in this list are consulted ahead of the
        /// built-in ones, so this converter handles whatever types its CanConvert accepts.
        /// Everything else keeps its default: there is no PropertyNamingPolicy, and property
        /// matching is case-sensitive. The Default property below wraps new
        /// JsonSerializerOptions(s_defaultOptions), which is a copy, so this instance is never
        /// handed to a context itself. Static initializers in one file run in text order, so this
        /// field is ready before the copy is taken.
        /// </summary>
        private static readonly global::System.Text.Json.JsonSerializerOptions s_defaultOptions = new()
        {
            Converters =
            {
                new NonstandardDateTimeJsonConverter(),
            },
        };

        /// <summary>
        /// The default <see cref="global::System.Text.Json.Serialization.JsonSerializerContext"/> associated with a default <see cref="global::System.Text.Json.JsonSerializerOptions"/> instance.
        /// </summary>
        public static SerializationContext Default { get; } = new SerializationContext(new JsonSerializerOptions(s_defaultOptions));

        /// <summary>
        /// Pre-escaped property names. JsonEncodedText.Encode runs the default JavaScriptEncoder
        /// once, during type initialization, and keeps both the escaped UTF-8 bytes and the string.
        /// A Utf8JsonWriter given one of these values writes it without escaping it again on every
        /// call. Each field name ends in the exact JSON text it holds. For example,
        /// PropName_Earthquake holds "Earthquake": ten ASCII letters that need no escaping, so they
        /// encode to the same 10 bytes.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Earthquake = global::System.Text.Json.JsonEncodedText.Encode("Earthquake");
        /// <summary>
        /// Encode throws for a null argument or for text that is not valid UTF-16. Every literal
        /// here is plain ASCII, so none of these initializers fails. If one ever did, the failure
        /// would surface as a TypeInitializationException on first use of the class, and Default
        /// would be lost along with it.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Tsunami = global::System.Text.Json.JsonEncodedText.Encode("Tsunami");
        /// <summary>
        /// This name is lowercase, unlike its neighbours. These options match property names
        /// case-sensitively, so "success" and "Success" are different keys. Changing the case of
        /// this text therefore changes the member name that appears in the JSON.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_success = global::System.Text.Json.JsonEncodedText.Encode("success");
        /// <summary>
        /// Also lowercase, and 7 letters encoded as 7 bytes. No naming policy is set, so no casing
        /// transform sits between a CLR member name and this text. The text is exactly the key as
        /// it appears in the document.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_records = global::System.Text.Json.JsonEncodedText.Encode("records");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EarthquakeNo = global::System.Text.Json.JsonEncodedText.Encode("EarthquakeNo");
        /// <summary>
        /// Acronym casing is kept as written. ReportImageURI, ShakemapImageURI and WaveImageURI all
        /// keep "URI" in capitals, because Encode only escapes characters and never changes letter
        /// case.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ReportImageURI = global::System.Text.Json.JsonEncodedText.Encode("ReportImageURI");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ReportRemark = global::System.Text.Json.JsonEncodedText.Encode("ReportRemark");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ShakemapImageURI = global::System.Text.Json.JsonEncodedText.Encode("ShakemapImageURI");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EarthquakeInfo = global::System.Text.Json.JsonEncodedText.Encode("EarthquakeInfo");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Intensity = global::System.Text.Json.JsonEncodedText.Encode("Intensity");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ReportType = global::System.Text.Json.JsonEncodedText.Encode("ReportType");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ReportColor = global::System.Text.Json.JsonEncodedText.Encode("ReportColor");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ReportContent = global::System.Text.Json.JsonEncodedText.Encode("ReportContent");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Web = global::System.Text.Json.JsonEncodedText.Encode("Web");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_OriginTime = global::System.Text.Json.JsonEncodedText.Encode("OriginTime");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Source = global::System.Text.Json.JsonEncodedText.Encode("Source");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_FocalDepth = global::System.Text.Json.JsonEncodedText.Encode("FocalDepth");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Epicenter = global::System.Text.Json.JsonEncodedText.Encode("Epicenter");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EarthquakeMagnitude = global::System.Text.Json.JsonEncodedText.Encode("EarthquakeMagnitude");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MagnitudeType = global::System.Text.Json.JsonEncodedText.Encode("MagnitudeType");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MagnitudeValue = global::System.Text.Json.JsonEncodedText.Encode("MagnitudeValue");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Location = global::System.Text.Json.JsonEncodedText.Encode("Location");
        /// <summary>
        /// Latitude is spelled three ways in this table: EpicenterLatitude, Latitude and
        /// StationLatitude. Each spelling has its own field, because a JsonEncodedText stands for
        /// one exact text. Longitude follows the same pattern. No text appears twice anywhere in
        /// the table.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EpicenterLatitude = global::System.Text.Json.JsonEncodedText.Encode("EpicenterLatitude");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EpicenterLongitude = global::System.Text.Json.JsonEncodedText.Encode("EpicenterLongitude");
        /// <summary>
        /// This is the only field holding the text "Name". The Name properties of CultureInfo and
        /// CompareInfo further down therefore get no second entry.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Name = global::System.Text.Json.JsonEncodedText.Encode("Name");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Culture = global::System.Text.Json.JsonEncodedText.Encode("Culture");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Latitude = global::System.Text.Json.JsonEncodedText.Encode("Latitude");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Longitude = global::System.Text.Json.JsonEncodedText.Encode("Longitude");
        /// <summary>
        /// pga and pgv, like unit below, are lowercase keys. With case-sensitive matching they must
        /// stay spelled exactly this way; "PGA" would be a different name.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_pga = global::System.Text.Json.JsonEncodedText.Encode("pga");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_pgv = global::System.Text.Json.JsonEncodedText.Encode("pgv");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_StationName = global::System.Text.Json.JsonEncodedText.Encode("StationName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_StationID = global::System.Text.Json.JsonEncodedText.Encode("StationID");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_InfoStatus = global::System.Text.Json.JsonEncodedText.Encode("InfoStatus");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_BackAzimuth = global::System.Text.Json.JsonEncodedText.Encode("BackAzimuth");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EpicenterDistance = global::System.Text.Json.JsonEncodedText.Encode("EpicenterDistance");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_SeismicIntensity = global::System.Text.Json.JsonEncodedText.Encode("SeismicIntensity");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_StationLatitude = global::System.Text.Json.JsonEncodedText.Encode("StationLatitude");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_StationLongitude = global::System.Text.Json.JsonEncodedText.Encode("StationLongitude");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_WaveImageURI = global::System.Text.Json.JsonEncodedText.Encode("WaveImageURI");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_unit = global::System.Text.Json.JsonEncodedText.Encode("unit");
        /// <summary>
        /// EWComponent, NSComponent and VComponent differ only in their prefix. They encode to 11,
        /// 11 and 10 bytes respectively, each a distinct key.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EWComponent = global::System.Text.Json.JsonEncodedText.Encode("EWComponent");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NSComponent = global::System.Text.Json.JsonEncodedText.Encode("NSComponent");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_VComponent = global::System.Text.Json.JsonEncodedText.Encode("VComponent");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_IntScaleValue = global::System.Text.Json.JsonEncodedText.Encode("IntScaleValue");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ShakingArea = global::System.Text.Json.JsonEncodedText.Encode("ShakingArea");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AreaDesc = global::System.Text.Json.JsonEncodedText.Encode("AreaDesc");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CountyName = global::System.Text.Json.JsonEncodedText.Encode("CountyName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AreaIntensity = global::System.Text.Json.JsonEncodedText.Encode("AreaIntensity");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EqStation = global::System.Text.Json.JsonEncodedText.Encode("EqStation");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ReportNo = global::System.Text.Json.JsonEncodedText.Encode("ReportNo");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_TsunamiNo = global::System.Text.Json.JsonEncodedText.Encode("TsunamiNo");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_TsunamiWave = global::System.Text.Json.JsonEncodedText.Encode("TsunamiWave");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_WarningArea = global::System.Text.Json.JsonEncodedText.Encode("WarningArea");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_TsuStation = global::System.Text.Json.JsonEncodedText.Encode("TsuStation");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ArrivalTime = global::System.Text.Json.JsonEncodedText.Encode("ArrivalTime");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_WaveHeight = global::System.Text.Json.JsonEncodedText.Encode("WaveHeight");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AreaColor = global::System.Text.Json.JsonEncodedText.Encode("AreaColor");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AreaName = global::System.Text.Json.JsonEncodedText.Encode("AreaName");
        /// <summary>
        /// From here on, the texts match public property names of System.Globalization types rather
        /// than report fields. This first group, AlgorithmType through TwoDigitYearMax, covers the
        /// properties of Calendar. On that type, Eras is an int array and the two SupportedDateTime
        /// properties are DateTime values.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AlgorithmType = global::System.Text.Json.JsonEncodedText.Encode("AlgorithmType");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Eras = global::System.Text.Json.JsonEncodedText.Encode("Eras");
        /// <summary>
        /// Calendar, CultureInfo, DateTimeFormatInfo, NumberFormatInfo and TextInfo all expose a
        /// property named IsReadOnly. This one field holds that text for all of them, so none of
        /// the later groups repeats it.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_IsReadOnly = global::System.Text.Json.JsonEncodedText.Encode("IsReadOnly");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MaxSupportedDateTime = global::System.Text.Json.JsonEncodedText.Encode("MaxSupportedDateTime");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MinSupportedDateTime = global::System.Text.Json.JsonEncodedText.Encode("MinSupportedDateTime");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_TwoDigitYearMax = global::System.Text.Json.JsonEncodedText.Encode("TwoDigitYearMax");
        /// <summary>
        /// LCID is a property of CultureInfo, CompareInfo and TextInfo alike. Version is the
        /// CompareInfo property of type SortVersion, and that type's own names, FullVersion and
        /// SortId, appear near the end.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_LCID = global::System.Text.Json.JsonEncodedText.Encode("LCID");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Version = global::System.Text.Json.JsonEncodedText.Encode("Version");
        /// <summary>
        /// This text serves both CultureInfo.Calendar and DateTimeFormatInfo.Calendar. For that
        /// reason the DateTimeFormatInfo group below has no entry of its own for it.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Calendar = global::System.Text.Json.JsonEncodedText.Encode("Calendar");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CompareInfo = global::System.Text.Json.JsonEncodedText.Encode("CompareInfo");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CultureTypes = global::System.Text.Json.JsonEncodedText.Encode("CultureTypes");
        /// <summary>
        /// DateTimeFormat and NumberFormat, further down, are the CultureInfo properties typed
        /// DateTimeFormatInfo and NumberFormatInfo. The property names of those two types fill the
        /// two longest groups in the table.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_DateTimeFormat = global::System.Text.Json.JsonEncodedText.Encode("DateTimeFormat");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_DisplayName = global::System.Text.Json.JsonEncodedText.Encode("DisplayName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EnglishName = global::System.Text.Json.JsonEncodedText.Encode("EnglishName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_IetfLanguageTag = global::System.Text.Json.JsonEncodedText.Encode("IetfLanguageTag");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_IsNeutralCulture = global::System.Text.Json.JsonEncodedText.Encode("IsNeutralCulture");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_KeyboardLayoutId = global::System.Text.Json.JsonEncodedText.Encode("KeyboardLayoutId");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NativeName = global::System.Text.Json.JsonEncodedText.Encode("NativeName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NumberFormat = global::System.Text.Json.JsonEncodedText.Encode("NumberFormat");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_OptionalCalendars = global::System.Text.Json.JsonEncodedText.Encode("OptionalCalendars");
        /// <summary>
        /// CultureInfo.Parent is itself a CultureInfo. However deep a chain of parents runs, this
        /// table only needs the text once, since it stores names rather than values.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_Parent = global::System.Text.Json.JsonEncodedText.Encode("Parent");
        /// <summary>
        /// CultureInfo.TextInfo is of type TextInfo, whose remaining property names form the last
        /// group.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_TextInfo = global::System.Text.Json.JsonEncodedText.Encode("TextInfo");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ThreeLetterISOLanguageName = global::System.Text.Json.JsonEncodedText.Encode("ThreeLetterISOLanguageName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ThreeLetterWindowsLanguageName = global::System.Text.Json.JsonEncodedText.Encode("ThreeLetterWindowsLanguageName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_TwoLetterISOLanguageName = global::System.Text.Json.JsonEncodedText.Encode("TwoLetterISOLanguageName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_UseUserOverride = global::System.Text.Json.JsonEncodedText.Encode("UseUserOverride");
        /// <summary>
        /// AbbreviatedDayNames through YearMonthPattern are DateTimeFormatInfo properties. Several
        /// of them, such as DayNames, MonthNames and ShortestDayNames, are string arrays, while the
        /// Pattern and Separator ones are single strings. Calendar and IsReadOnly also belong to
        /// DateTimeFormatInfo but reuse the earlier fields.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AbbreviatedDayNames = global::System.Text.Json.JsonEncodedText.Encode("AbbreviatedDayNames");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AbbreviatedMonthGenitiveNames = global::System.Text.Json.JsonEncodedText.Encode("AbbreviatedMonthGenitiveNames");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AbbreviatedMonthNames = global::System.Text.Json.JsonEncodedText.Encode("AbbreviatedMonthNames");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_AMDesignator = global::System.Text.Json.JsonEncodedText.Encode("AMDesignator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CalendarWeekRule = global::System.Text.Json.JsonEncodedText.Encode("CalendarWeekRule");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_DateSeparator = global::System.Text.Json.JsonEncodedText.Encode("DateSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_DayNames = global::System.Text.Json.JsonEncodedText.Encode("DayNames");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_FirstDayOfWeek = global::System.Text.Json.JsonEncodedText.Encode("FirstDayOfWeek");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_FullDateTimePattern = global::System.Text.Json.JsonEncodedText.Encode("FullDateTimePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_LongDatePattern = global::System.Text.Json.JsonEncodedText.Encode("LongDatePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_LongTimePattern = global::System.Text.Json.JsonEncodedText.Encode("LongTimePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MonthDayPattern = global::System.Text.Json.JsonEncodedText.Encode("MonthDayPattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MonthGenitiveNames = global::System.Text.Json.JsonEncodedText.Encode("MonthGenitiveNames");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MonthNames = global::System.Text.Json.JsonEncodedText.Encode("MonthNames");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NativeCalendarName = global::System.Text.Json.JsonEncodedText.Encode("NativeCalendarName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PMDesignator = global::System.Text.Json.JsonEncodedText.Encode("PMDesignator");
        /// <summary>
        /// The digits in RFC1123Pattern are part of the key. Digits and letters both pass through
        /// the default encoder unchanged, so the 14 characters encode to 14 bytes.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_RFC1123Pattern = global::System.Text.Json.JsonEncodedText.Encode("RFC1123Pattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ShortDatePattern = global::System.Text.Json.JsonEncodedText.Encode("ShortDatePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ShortestDayNames = global::System.Text.Json.JsonEncodedText.Encode("ShortestDayNames");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ShortTimePattern = global::System.Text.Json.JsonEncodedText.Encode("ShortTimePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_SortableDateTimePattern = global::System.Text.Json.JsonEncodedText.Encode("SortableDateTimePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_TimeSeparator = global::System.Text.Json.JsonEncodedText.Encode("TimeSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_UniversalSortableDateTimePattern = global::System.Text.Json.JsonEncodedText.Encode("UniversalSortableDateTimePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_YearMonthPattern = global::System.Text.Json.JsonEncodedText.Encode("YearMonthPattern");
        /// <summary>
        /// CurrencyDecimalDigits through PositiveSign are NumberFormatInfo properties. The three
        /// GroupSizes names belong to int-array properties, and the rest are ints or strings.
        /// IsReadOnly on this type again reuses the shared field.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CurrencyDecimalDigits = global::System.Text.Json.JsonEncodedText.Encode("CurrencyDecimalDigits");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CurrencyDecimalSeparator = global::System.Text.Json.JsonEncodedText.Encode("CurrencyDecimalSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CurrencyGroupSeparator = global::System.Text.Json.JsonEncodedText.Encode("CurrencyGroupSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CurrencyGroupSizes = global::System.Text.Json.JsonEncodedText.Encode("CurrencyGroupSizes");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CurrencyNegativePattern = global::System.Text.Json.JsonEncodedText.Encode("CurrencyNegativePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CurrencyPositivePattern = global::System.Text.Json.JsonEncodedText.Encode("CurrencyPositivePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CurrencySymbol = global::System.Text.Json.JsonEncodedText.Encode("CurrencySymbol");
        /// <summary>
        /// NumberFormatInfo.DigitSubstitution is typed by the DigitShapes enumeration. Only its
        /// property name is held here.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_DigitSubstitution = global::System.Text.Json.JsonEncodedText.Encode("DigitSubstitution");
        /// <summary>
        /// The mixed case of NaNSymbol is kept exactly, since Encode never changes letter case.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NaNSymbol = global::System.Text.Json.JsonEncodedText.Encode("NaNSymbol");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NativeDigits = global::System.Text.Json.JsonEncodedText.Encode("NativeDigits");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NegativeInfinitySymbol = global::System.Text.Json.JsonEncodedText.Encode("NegativeInfinitySymbol");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NegativeSign = global::System.Text.Json.JsonEncodedText.Encode("NegativeSign");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NumberDecimalDigits = global::System.Text.Json.JsonEncodedText.Encode("NumberDecimalDigits");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NumberDecimalSeparator = global::System.Text.Json.JsonEncodedText.Encode("NumberDecimalSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NumberGroupSeparator = global::System.Text.Json.JsonEncodedText.Encode("NumberGroupSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NumberGroupSizes = global::System.Text.Json.JsonEncodedText.Encode("NumberGroupSizes");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_NumberNegativePattern = global::System.Text.Json.JsonEncodedText.Encode("NumberNegativePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PercentDecimalDigits = global::System.Text.Json.JsonEncodedText.Encode("PercentDecimalDigits");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PercentDecimalSeparator = global::System.Text.Json.JsonEncodedText.Encode("PercentDecimalSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PercentGroupSeparator = global::System.Text.Json.JsonEncodedText.Encode("PercentGroupSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PercentGroupSizes = global::System.Text.Json.JsonEncodedText.Encode("PercentGroupSizes");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PercentNegativePattern = global::System.Text.Json.JsonEncodedText.Encode("PercentNegativePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PercentPositivePattern = global::System.Text.Json.JsonEncodedText.Encode("PercentPositivePattern");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PercentSymbol = global::System.Text.Json.JsonEncodedText.Encode("PercentSymbol");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PerMilleSymbol = global::System.Text.Json.JsonEncodedText.Encode("PerMilleSymbol");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PositiveInfinitySymbol = global::System.Text.Json.JsonEncodedText.Encode("PositiveInfinitySymbol");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_PositiveSign = global::System.Text.Json.JsonEncodedText.Encode("PositiveSign");
        /// <summary>
        /// FullVersion and SortId are the two properties of SortVersion, which is reached through
        /// CompareInfo.Version.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_FullVersion = global::System.Text.Json.JsonEncodedText.Encode("FullVersion");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_SortId = global::System.Text.Json.JsonEncodedText.Encode("SortId");
        /// <summary>
        /// ANSICodePage through OEMCodePage, together with the earlier IsReadOnly and LCID fields,
        /// cover all nine public properties of TextInfo.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ANSICodePage = global::System.Text.Json.JsonEncodedText.Encode("ANSICodePage");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_CultureName = global::System.Text.Json.JsonEncodedText.Encode("CultureName");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_EBCDICCodePage = global::System.Text.Json.JsonEncodedText.Encode("EBCDICCodePage");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_IsRightToLeft = global::System.Text.Json.JsonEncodedText.Encode("IsRightToLeft");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_ListSeparator = global::System.Text.Json.JsonEncodedText.Encode("ListSeparator");
        private static readonly global::System.Text.Json.JsonEncodedText PropName_MacCodePage = global::System.Text.Json.JsonEncodedText.Encode("MacCodePage");
        /// <summary>
        /// The last entry. Like every other field here, its 11 ASCII letters encode to 11 bytes,
        /// and being static readonly the value stays fixed for the life of the process.
        /// </summary>
        private static readonly global::System.Text.Json.JsonEncodedText PropName_OEMCodePage = global::System.Text.Json.JsonEncodedText.Encode("OEMCodePage");
    }
}
#pragma warning restore 219
#pragma warning restore IL2026
