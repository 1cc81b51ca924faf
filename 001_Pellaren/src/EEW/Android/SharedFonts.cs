/*
 * Picks an Android Typeface per culture from the fonts FontManager finds, trying a per-culture
 * list of full font names in order. A culture with no list falls back to its parent culture,
 * stopping before the invariant culture, and finally to `Typeface.SansSerif`. Each result,
 * fallbacks included, is cached per culture. The maps are built lazily on the first Get.
 */
using System.Globalization;
using Android.Graphics;
using Pellaren.Common.Font;
using Typeface = Android.Graphics.Typeface;

namespace Pellaren.EEW.Android;

internal static class SharedFonts
{
    static FontManager _manager = null!;
    static Dictionary<CultureInfo, List<string>> _fontMap = null!;
    static Dictionary<CultureInfo, Typeface> _loadedFontMap = null!;

    static bool _init = false;
    private static void LazyInit()
    {
        // Runs once; later calls reuse the maps built here.
        if (_init) return;
        _init = true;

        _manager = new();
        // One list is shared by the three Hong Kong-related keys.
        List<string> hongKongFontNames = ["Noto Sans CJK HK", "Noto Sans HK"];
        _fontMap = new() {
            [CultureInfo.InvariantCulture] = ["Noto Sans", "Roboto"],
            [SharedCultures.Get("zh")] = [
                "Noto Sans CJK SC", "Noto Sans SC",
                "Noto Sans CJK Simplified Chinese", "Noto Sans Simplified Chinese",
                "Noto Sans CJK S Chinese", "Noto Sans S Chinese", "Noto Sans S Chinese Regular"],
            [SharedCultures.Get("zh-Hant")] = [
                "Noto Sans CJK TC", "Noto Sans TC",
                "Noto Sans CJK Traditional Chinese", "Noto Sans Traditional Chinese",
                "Noto Sans CJK T Chinese", "Noto Sans T Chinese", "Noto Sans T Chinese Regular"],
            [SharedCultures.Get("yue")] = hongKongFontNames,
            [SharedCultures.Get("zh-HK")] = hongKongFontNames,
            [SharedCultures.Get("zh-Hant-HK")] = hongKongFontNames,
            [SharedCultures.Get("ja")] = [
                "Noto Sans CJK JP", "Noto Sans JP",
                "Noto Sans CJK Japanese", "Noto Sans Japanese",
                "Noto Sans Japanese Regular"],
            [SharedCultures.Get("ko")] = [
                "Noto Sans CJK KR", "Noto Sans KR",
                "Noto Sans CJK Korean", "Noto Sans Korean",
                "Noto Sans Korean Regular"],
        };
        _loadedFontMap = [];
    }

    public static Typeface Get(CultureInfo culture)
    {
        LazyInit();
        // A cached entry may be the SansSerif fallback, so each culture is resolved only once.
        if (_loadedFontMap.TryGetValue(culture, out Typeface? typeface)) return typeface;
        Typeface? result = null;
        if (_fontMap.TryGetValue(culture, out var fontNames))
        {
            // Names are tried in list order; the first one found and loaded wins.
            foreach (var fontName in fontNames)
            {
                if (_manager.MapFullNameToTypeface.TryGetValue(fontName, out var fontTypeface))
                {
                    // Typeface.Builder, available from API 26, can select a face inside a font
                    // collection file by its index; the older CreateFromFile cannot.
                    if (OperatingSystem.IsAndroidVersionAtLeast(26))
                    {
                        using Typeface.Builder typefaceBuilder = new(fontTypeface.File.FullName);
                        typefaceBuilder.SetTtcIndex(fontTypeface.IndexInFile);
                        result = typefaceBuilder.Build();
                    }
                    else
                    {
                        result = Typeface.CreateFromFile(fontTypeface.File.FullName);
                    }
                    // If loading gave null, the next name is tried.
                    if (result != null) break;
                }
            }
        }
        else
        {
            // For example ja-JP has no list, so Get runs on ja and uses its list. For en-US the
            // parent en also has no list, and en's parent is invariant, so the recursion stops and
            // SansSerif is used.
            CultureInfo parent = culture.Parent;
            if (!parent.Equals(CultureInfo.InvariantCulture))
                result = Get(parent);
        }
        result ??= Typeface.SansSerif;
        // Cached under the requested culture; a parent resolved by the recursion is also cached
        // under its own key.
        _loadedFontMap.Add(culture, result);
        return result;
    }
}
