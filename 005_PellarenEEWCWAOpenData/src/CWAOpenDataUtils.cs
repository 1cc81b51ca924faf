using System.Globalization;
using Pellaren.EEW.CWAOpenData.Model;

namespace Pellaren.EEW.CWAOpenData;

public static class CWAOpenDataUtils {
	public static void GetCoordinates(Epicenter epicenter, out float latitude, out float longitude) {
		latitude = epicenter.EpicenterLatitude;
		longitude = epicenter.EpicenterLongitude;
	}

	/// <summary>
	/// Orders the forecast wave height classes from the lowest (0, "小於0.3公尺") to the highest
	/// (4, "大於6公尺"); -1 for anything else. "小於1公尺" is the lowest class of the older
	/// scale and ranks with "0.3至1公尺".
	/// </summary>
	public static int KeyTsunamiForecastWaveHeight(string waveHeight) => waveHeight switch {
		"小於0.3公尺" => 0,
		"小於1公尺" or "0.3至1公尺" => 1,
		"1至3公尺" => 2,
		"3至6公尺" => 3,
		"大於6公尺" => 4,
		_ => -1,
	};

	/// <summary>
	/// An observed wave height in metres, from its text ("0.3" or "0.3公尺"); null when the text
	/// is no number.
	/// </summary>
	public static float? ToWaveHeight(string waveHeight) {
		if (waveHeight is null) return null;
		var s = waveHeight.Trim();
		if (s.EndsWith("公尺")) s = s[..^2];
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;
	}
}
